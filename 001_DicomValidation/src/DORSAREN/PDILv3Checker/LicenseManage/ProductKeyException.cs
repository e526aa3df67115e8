using System;

namespace DORSAREN.PDILv3Checker.LicenseManage
{
    /// <summary>
    /// プロダクトキーが正しく無い場合の例外。
    /// </summary>
    public class ProductKeyException : ApplicationException
    {
        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        public ProductKeyException()
            : base("プロダクトキーが正しくありません")
        {
        }

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        public ProductKeyException(string msg)
            : base(string.Format("プロダクトキーが正しくありません\n{0}", msg))
        {
        }
    }
}
