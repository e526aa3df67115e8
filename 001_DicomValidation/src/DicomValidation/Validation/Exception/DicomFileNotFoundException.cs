/*
 * Exception whose message is entry 3011 of Init.massageTable, with the "#PRM1#" placeholder
 * replaced by the path given to the constructor.
 */
using System;

namespace DicomValidation.Validation.Exception
{
    /// <summary>
    /// ディレクトリ内のファイルによるビジネスフローエラーと判定した場合の実行時エラー
    /// </summary>
    class DicomFileNotFoundException : ValidationException
    {
        /// <summary>
        /// 3011：DICOMファイル[####]が存在しません。
        /// </summary>
        private const int MassageNo = 3011;
        public DicomFileNotFoundException(string dicomFilePath) : base(getMessage(DicomFileNotFoundException.MassageNo, dicomFilePath)) { }

        public static string getMessage(int mssageNo, string param1)
        {
            string tx = Init.massageTable[mssageNo].ToString();
            // Every occurrence of "#PRM1#" is replaced; a text without the placeholder is returned
            // unchanged.
            return tx.Replace("#PRM1#", param1);
        }
    }
}
