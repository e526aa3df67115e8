/*
 * Checks one patient record for an empty ID and an empty name. The result starts as PASS, and each
 * empty field is reported through setError with its code and the other field as detail, so both
 * can be reported together.
 */
using System;
using DicomValidation.Data;
using System.IO;

namespace DicomDirCheck.Validation
{
    class PatientTagChecker : DicomValidation.Validation.AbstractDetailValidation, DicomValidation.Validation.ValidationIF, DicomValidation.Validation.OutputIF
    {
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            //正常値
            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);

            //患者ID
            if ("".Equals(patient.id))
            {
                // Only the empty string matches; a null id is not reported.
                setError(2051, "患者名 = " + patient.name);
                //DicomDirCheck.PatientTagChecker.2051=患者IDがPatientタグにありません
            }

            //患者名
            if ("".Equals(patient.name))
            {
                setError(2052, "患者ID = " + patient.id);
                //DicomDirCheck.PatientTagChecker.2052=患者名がPatientタグにありません

            }
        }
    }
}
