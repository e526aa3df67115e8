/*
 * Builds an exception whose text is message 2021 from Init.massageTable with #PRM1# replaced by
 * the file path.
 */
using System;

namespace DicomValidation.Validation.Exception
{
    class DicomFileException :ValidationException
    {
        private const int MassageNo = 2021;

        public DicomFileException(string dicomFilePath)
            :base(getMessage(MassageNo,dicomFilePath))
        {
        }

        public static string getMessage(int mssageNo, string param1)
        {
            // Needs Init loaded. An absent number throws here.
            string message = ((Massage)Init.massageTable[mssageNo]).MASSAGE;
            return message.Replace("#PRM1#", param1);
        }
    }
}
