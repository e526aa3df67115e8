/*
 * Decides whether a file is a DICOM Part 10 file by reading its first 132 bytes and testing that
 * bytes 128 to 131 spell the ASCII prefix "DICM", which follows the 128-byte preamble. validation
 * records error 3021 and throws when the test fails, and otherwise marks the check as passed.
 */
using System;
using System.Text;
using System.IO;
using DicomValidation.Validation.Exception;
using DicomValidation.Data;

namespace DicomFileCheck.Validation
{
    class DicomFileDicomChecker : DicomValidation.Validation.AbstractDetailValidation, DicomValidation.Validation.ValidationIF, DicomValidation.Validation.OutputIF
    {
        public override void validation(string rootPath, Patient patient, Study study, Series series, Image image, FileInfo fileInfo)
        {
            if (!isDicom(fileInfo))
            {
                // The error is recorded before the throw, so the report keeps it even though the
                // exception ends this check for the file.
                setError(3021, fileInfo.FullName);
                throw new DicomFileException(fileInfo.FullName);
            }
            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
        }

        public bool isDicom(FileInfo fileInfo)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = fileInfo.OpenRead();
                byte[] item = new byte[132];
                fileStream.Read(item, 0, 132);
                if (item.Length > 131)
                {
                    byte[] temp = { item[128], item[129], item[130], item[131] };
                    if ("DICM".Equals(Encoding.ASCII.GetString(temp)))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file surfaces as DicomFileNotFoundException rather than a false
                // result, so it is not reported as error 3021.
                throw new DicomFileNotFoundException(fileInfo.FullName);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
    }
}
