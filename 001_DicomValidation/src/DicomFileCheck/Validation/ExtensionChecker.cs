/*
 * A per-image check that DICOM files carry no file-name extension: any extension records error
 * 3031 with the full path, and no extension sets PASS.
 */
using System.Collections.Generic;
using System.IO;
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomFileCheck.Validation
{
    class ExtensionChecker : DicomValidation.Validation.AbstractDetailValidation, ValidationIF
    {
        private List<string> list = new List<string>();

        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            // FileInfo.Extension includes the dot, so "IM0001" passes and "IM0001.dcm" fails.
            if (!("".Equals(fileInfo.Extension)))
            {
                setError(3031, new string[] { fileInfo.FullName });
            }
            else
            {
                validate.setValidate(Validate.RSULT.PASS);
            }
        }

    }

}
