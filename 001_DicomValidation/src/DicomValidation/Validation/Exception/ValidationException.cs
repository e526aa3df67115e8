/*
 * Base exception for validation failures: the string constructor uses its argument as the message,
 * while the int one looks the text up in Init.massageTable.
 */
using System;

namespace DicomValidation.Validation.Exception
{
    /// <summary>
    /// 妥当性検査用の実行時エラー
    /// </summary>
    class ValidationException : System.Exception
    {
        public ValidationException(string mssageNo) : base (mssageNo) { }

        public ValidationException(int mssageNo) : base(getMessage(mssageNo)) { }

        public static string getMessage(int mssageNo)
        {
            return Init.massageTable[mssageNo].ToString();
        }
    }
}
