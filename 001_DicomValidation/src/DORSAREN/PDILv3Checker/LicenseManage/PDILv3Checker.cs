/*
 * Loads a license file, derives its serial number from the stored product key and treats the
 * license as valid only when that serial number is non-empty. The default file lives in a
 * PDIChecker folder under the common application data folder. An invalid license raises
 * LicenseKeyException. A file that cannot be read raises ApplicationException.
 */
using System;
using System.Management;
using System.IO;

namespace DORSAREN.PDILv3Checker.LicenseManage
{
    /// <summary>
    /// ライセンスチェッカーのクラスです。
    /// </summary>
    public static class LicenseChecker
    {
        /// <summary>
        /// ライセンスキーのデフォルトファイルパスです。
        /// </summary>
        public static string DefaultLicenseFilePath = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),"PDIChecker"), "PDILv3CheckerLicense.ldt");

        /// <summary>
        /// ライセンスチェック処理を行います。ライセンスが不正な場合は例外(<see cref="LicenseKeyException"/>)が発生します。
        /// </summary>
        /// <returns>ライセンスデータ。</returns>
        public static LicenseData CheckLicense()
        {
            return CheckLicense(DefaultLicenseFilePath);
        }

        /// <summary>
        /// ライセンスチェック処理を行います。ライセンスが不正な場合は例外(<see cref="LicenseKeyException"/>)が発生します。
        /// </summary>
        /// <param name="filePath">ライセンスファイルパス。</param>
        /// <returns>ライセンスデータ。</returns>
        public static LicenseData CheckLicense(string filePath)
        {
            LicenseData license = GetLicense(filePath);
            // Calls the LicenseData overload, which only checks for a present license with a
            // non-empty serial number.
            if (!CheckLicense(license))
            {
                throw new LicenseKeyException();
            }
            return license;
        }

        /// <summary>
        /// ライセンスをチェックします。
        /// </summary>
        /// <param name="license">ライセンス。</param>
        public static bool CheckLicense(LicenseData license)
        {
            return license != null && !string.IsNullOrEmpty(license.SerialNo);
        }

        /// <summary>
        /// ライセンスデータを取得します。ライセンスデータが取得できない場合は例外(ApplicationException)が発生します。
        /// </summary>
        /// <param name="filePath">ライセンスファイルパス。</param>
        public static LicenseData GetLicense(string filePath)
        {
            LicenseData license = null;
            try
            {
                license = LicenseData.Load(filePath);
                // A product key that fails conversion leaves SerialNo null through the
                // ProductKeyException handler, so the license counts as absent instead of failing
                // to load.
                license.SerialNo = KeyConverter.GetSerialNo(license.ProductKey);
            }
            catch (ProductKeyException) { license.SerialNo = null; }  // 製品キーの検証時に例外が発生しても、「ライセンスがない」と見なす
            catch
            {
                // Any other failure, including a failed Load, is replaced by a generic
                // ApplicationException, and the original exception's message is not kept.
                throw new ApplicationException(string.Format("ライセンス情報が取得できませんでした。\nインストールが適切に行われていない可能性があります。"));
            }

            return license;
        }
    }

    /// <summary>
    /// 製品キー検証時に発生させる例外を表します。
    /// </summary>
    public class LicenseKeyException : ApplicationException
    {
        /// <summary>
        /// <see cref="LicenseKeyException"/>クラスの新しいインスタンスを生成します。
        /// </summary>
        public LicenseKeyException()
            : base("ライセンス情報が正しくありません。")
        {
        }
    }
}
