/*
 * Base for checks that are handed one image at a time: validation receives the patient, study,
 * series and image entries together with the image file. The two virtual hooks let a subclass run
 * code before that pass and after it, with the full patient and file lists; both do nothing unless
 * overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;
using DicomValidation.LogOutput;
using DicomValidation.Report;

namespace DicomValidation.Validation
{
    public abstract class AbstractDetailValidation : AbstractValidation, ValidationIF
    {

        public abstract void validation(
            String rootPath
            , Patient patient, Study study, DicomValidation.Data.Series series, Image image
            , FileInfo fileInfo
            );

        public virtual void beforeValidation(string rootPath) { }

        /// <summary>
        /// 詳細要素検査で詳細検査前の状態を確認するためのメソッド
        /// </summary>
        /// <param name="list">詳細要素検査で作成した詳細項目の情報が格納されたDTO</param>
        /// <param name="imagePathList">ファイル情報一覧</param>
        public virtual void afterValidation(
            String rootPath
            , List<Patient> list
            , List<FileInfo> imagePathList
            ) { }

    }
}
