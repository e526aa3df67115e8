/*
 * Checks the relative file path stored for one image. An empty path records error 2081. A path
 * with more than 8 backslash-separated components records error 2082, as does any component longer
 * than 8 characters or holding a character other than an uppercase ASCII letter, a digit or an
 * underscore.
 */
using System;
using System.Text;
using System.IO;
using DicomValidation.Data;
using DicomValidation.Validation;

namespace DicomDirCheck.Validation
{
    class ImageTagChecker : AbstractDetailValidation
    {
        public override void validation(
            String rootPath
            , Patient patient, Study study, Series series, Image image
            , FileInfo fileInfo)
        {
            validate.setValidate(DicomValidation.Validation.Validate.RSULT.PASS);
            
            if("".Equals(image.filePath))
            {
                setError(2081);
                return;
            }

            String target = image.filePath;

            String[] targetLink = target.Split('\\');

            if (targetLink.Length > 8)
            {
                setError(2082, image.filePath);
                return;
            }
            
            // The loop stops at the first bad component, so one path yields at most one 2082
            // error; for example "DICOM\IMG01" passes, while "DICOM\img01" fails on its lowercase
            // letters.
            foreach (String link in targetLink)
            {
                if (isProhibitionString(link))
                {
                    setError(2082, image.filePath);
                    break;
                }

                if (link.Length > 8)
                {
                    setError(2082, image.filePath);
                    break;
                }
            }
        }

        private bool isProhibitionString(String str)
        {
            // Characters outside ASCII are encoded as '?', so they are rejected as well.
            byte[] b = System.Text.Encoding.ASCII.GetBytes(str);
            
            foreach (byte by in b)
            {
                if (by >= 48 && by <= 57)
                {
                }
                else if (by >= 65 && by <= 90)
                {
                }
                else if (by == 95)
                {
                }
                else
                {
                    //不正
                    return true;
                }
            }

            return false;
        }

    }
}
