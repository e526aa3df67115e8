/*
 * Checks that the file an image record points to exists. A missing file records error 3011 with
 * its full path and then throws DicomFileNotFoundException with the record's path, so the pass
 * mark below is never set for it.
 */
using System;
using DicomValidation.Validation;
using System.IO;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;

namespace DicomFileCheck.Validation
{
    class DicomExistsChecker:AbstractDetailValidation
    {
        //画像の存在チェック
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            //対象ディレクトリに存在しない場合はError
            if (!fileInfo.Exists)
            {
                setError( 3011, new String[] { fileInfo.FullName });
                throw new DicomFileNotFoundException(image.filePath);
            }

            //ドメインチェック1
            validate.setValidate(Validate.RSULT.PASS);
        }
    }
}
