/*
 * A per-image validation step that checks nothing and sets the result to PASS on every call.
 */
using System.IO;
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomDirCheck.Validation
{
    class DirectoryTagChecker : DicomValidation.Validation.AbstractDetailValidation, ValidationIF
    {

        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            validate.setValidate(Validate.RSULT.PASS);

        }
    }

}
