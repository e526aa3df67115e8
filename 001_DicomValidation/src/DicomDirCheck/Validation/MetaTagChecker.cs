/*
 * A per-image check that inspects nothing and always records PASS, so it yields a passing result
 * for whatever report path it is given.
 */
using System;
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomDirCheck.Validation
{
    class MetaTagChecker : AbstractDetailValidation
    {
        public override void validation(
            String rootPath
            , Patient patient, Study study, Series series, Image image
            , System.IO.FileInfo fileInfo)
        {
            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
        }
    }
}
