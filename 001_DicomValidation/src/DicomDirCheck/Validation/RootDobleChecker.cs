/*
 * Flags image references that spread over more than one top-level directory under the root. Each
 * validation call adds the first segment of the image's backslash-separated path, joined to
 * rootPath, to a field list that persists across calls and holds no duplicates. afterValidation
 * then reports error 2091 with those directories when two or more were collected, and otherwise
 * marks the check passed.
 */
using System;
using System.Collections.Generic;
using DicomValidation.Validation;
using System.IO;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;

namespace DicomDirCheck.Validation
{
    //2つのディレクトリに渡って存在していないかどうかのチェック
    class RootDobleChecker : AbstractDetailValidation
    {
        //中間データとして用いる
        List<string> list = new List<string>();
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            //画像のパスから、最初のディレクトリまでのパスを取得
            string dir = Path.Combine(rootPath, image.filePath.Substring(0, image.filePath.IndexOf("\\") < 0 ? 0 : image.filePath.IndexOf("\\")));
            
            //ディレクトリから値を取得
            if (!list.Contains(dir))
            {
                // Example: "DIR1\IMG0001" gives rootPath\DIR1, while a path with no backslash
                // yields rootPath itself because the substring length becomes 0.
                list.Add(dir);
            }

            //文字列 rootPath + FileInfo.fileCarrierPath は FileInfo.FullName と同じ値になるのだが、
            //ここでは渡されたデータのみで判断したい。
        }

        public override void afterValidation(string rootPath, List<Patient> list, List<FileInfo> imagePathList)
        {
            // this.list is the field; the parameter named list holds patients and is not used
            // here.
            if (this.list.Count >= 2)
            {
                setError(2091, this.list.ToArray());
                return;
            }

            //ドメインチェック1
            validate.setValidate(Validate.RSULT.PASS);
        }

        public override void output()
        {
            base.output();
        }
    }
}
