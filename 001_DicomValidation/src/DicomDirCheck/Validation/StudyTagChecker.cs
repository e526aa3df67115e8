/*
 * Checks that each study record has a non-blank ID, date and time. The check is marked passed
 * first, and then each blank or whitespace-only field records its own error, 2061, 2062 or 2063,
 * carrying the study's text form.
 */
using System;
using DicomValidation.Validation;
using System.IO;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;

namespace DicomDirCheck.Validation
{
    //Studyレコード・タグのチェック
    class StudyTagChecker : AbstractDetailValidation
    {
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {

            //ドメインチェック1
            validate.setValidate(Validate.RSULT.PASS);
            
            //必須項目の存在チェック
            if ("".Equals(study.id.Trim()))
            {
                setError( 2061, new String[] { study.ToString() });
            }
            if ("".Equals(study.date.Trim()))
            {
                setError( 2062, new String[] { study.ToString() });
            }
            if ("".Equals(study.time.Trim()))
            {
                setError( 2063, new String[] { study.ToString() });
            }

        }
    }
}
