/*
 * Decides whether the DICOMDIR file directly under the given root is a DICOM Part 10 file by
 * looking for the "DICM" prefix that follows the 128-byte preamble. validation builds the path and
 * calls isDicom. On failure it records error 2021 and then throws DicomFileException, so the PASS
 * result is set only when the check succeeds.
 */
using System;
using System.Text;
using System.IO;
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomDirCheck.Validation
{
    class DicomDirFileDicomChecker : AbstractValidation, BeforeValidationIF
    {
        public void validation(string rootPath)
        {
            String targetName = Path.Combine(rootPath, "DICOMDIR");
            FileInfo fileInfo = new FileInfo(targetName);
            if (!isDicom(fileInfo))
            {
                setError(2021);
                throw new DicomValidation.Validation.Exception.DicomFileException(targetName);
            }

            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
        }

        /// <summary>
        /// ファイルがDICOMファイルかどうかを確認する
        /// </summary>
        /// <param name="fileInfo">対象ファイル</param>
        /// <returns>DICOM判定結果</returns>
        public bool isDicom(FileInfo fileInfo)
        {
            FileStream fs = null;
            
            try
            {
                fs = fileInfo.OpenRead();
                
                // Bytes 0–127 are the preamble and bytes 128–131 hold the four-character prefix,
                // so reading 132 bytes covers both.
                byte[] buffer = new byte[132]; //DICOM_Part10_Header整形位置：128 Byte //DICOM_Part10_Header
                fs.Read(buffer, 0, buffer.Length);

                byte[] mDICOM = new byte[4];
                mDICOM[0] = buffer[128];
                mDICOM[1] = buffer[129];
                mDICOM[2] = buffer[130];
                mDICOM[3] = buffer[131];

                if("DICM".Equals(System.Text.Encoding.ASCII.GetString(mDICOM))) {
                    return true;
                } else {
                    return false;
                }
            }
            catch(System.IO.FileNotFoundException)
            {
                // Only a missing file is turned into the DICOMDIR-specific exception; other I/O
                // errors propagate unchanged.
                throw new DicomValidation.Validation.Exception.DicomDirFileNotFoundException(fileInfo.FullName);
            }
            finally 
            {
                // Runs on every exit path, both returns and the thrown exception, so the stream is
                // always released.
                if (fs != null) {
                    fs.Close();
                }
            }
        }

    }
}
