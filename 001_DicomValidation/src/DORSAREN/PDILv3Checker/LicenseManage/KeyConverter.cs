/*
 * Turns product keys into licence serial numbers. A key is a hex string, which may contain
 * hyphens; it is parsed to bytes, decrypted with the static Rijndael key and IV, and decoded as
 * Shift-JIS. The resulting text must then read as the prefix, a serial number and the suffix.
 * CheckProductKey reduces any failure on that path to false, while GetSerialNo reports it as an
 * exception.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace DORSAREN.PDILv3Checker.LicenseManage
{
    /// <summary>
    /// プロダクトキーとなる暗号化文字列との変換を行うクラス。
    /// </summary>
    public static class KeyConverter
    {
        // 復号キー・初期化ベクタ
        private static readonly byte[] _key = new byte[]
            { 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };
        private static readonly byte[] _iv = new byte[]
            { 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };

        // 使用許諾書番号の接頭・接尾
        private static readonly string _SERNO_PREFIX = "IHE";
        private static readonly string _SERNO_SUFFIX = "p3";

        /// <summary>
        /// The lazy group is anchored at both ends, so it captures everything between the prefix
        /// and the final suffix: "IHEabcp3p3" yields "abcp3". "IHEp3" matches with an empty serial,
        /// which both callers reject.
        /// </summary>
        private static Regex _serNoReg = new Regex(@"^IHE(?<serialNo>.*?)p3$");
        /// <summary>
        /// Decrypted bytes are read as Shift-JIS, so plaintext built with another encoding may
        /// decode to different text and fail the pattern.
        /// </summary>
        private static Encoding _encoder = Encoding.GetEncoding("shift-jis");


        /// <summary>
        /// プロダクトキーを検証する。
        /// </summary>
        /// <param name="productKey">検証するプロダクトキー。</param>
        /// <returns>プロダクトキーとして正当な場合はtrue。</returns>
        public static bool CheckProductKey(string productKey)
        {
            try
            {
                // Null or empty input gives a null array from fromHexString, and Decrypt then
                // throws, which the catch turns into false. Bad hex, a wrong length or bad padding
                // end the same way.
                string str = convSerialKey(false, DecryptFromHexString(productKey));
                // A failed match gives null and an empty serial gives "", and both count as
                // invalid.
                return !string.IsNullOrEmpty(str);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// プロダクトキーを解析し、使用許諾書番号を返す。
        /// </summary>
        /// <param name="productKey">解析するプロダクトキー。</param>
        /// <returns>使用許諾書番号。</returns>
        /// <exception cref="ApplicationException">プロダクトキーが未指定。</exception>
        /// <exception cref="ProductKeyException">プロダクトキーが不正。</exception>
        public static string GetSerialNo(string productKey)
        {
            // Checked before decryption, so a missing key is reported as ApplicationException
            // rather than ProductKeyException.
            if (string.IsNullOrEmpty(productKey))
            {
                throw new ApplicationException("プロダクトキーが指定されていません。");
            }

            string serNo = string.Empty;
            try
            {
                serNo = convSerialKey(false, DecryptFromHexString(productKey));
            }
            catch
            {
                // Any hex, decryption or decoding error is replaced by the parameterless message,
                // and the original exception is not kept.
                throw new ProductKeyException();
            }

            // Reached when decryption succeeded but the text lacks the prefix and suffix form or
            // holds nothing between them.
            if (string.IsNullOrEmpty(serNo))
            {
                throw new ProductKeyException("プロダクトキー不正");
            }

            return serNo;
        }

        /// <summary>
        /// 暗号化された16進文字列を復号する。
        /// </summary>
        /// <param name="str">暗号化された16進文字列。</param>
        /// <returns>復号された文字列。</returns>
        public static string DecryptFromHexString(string str)
        {
            return Decrypt(fromHexString(str));
        }

        /// <summary>
        /// BASE64でエンコードされた文字列を取得し、それを復号する。
        /// </summary>
        /// <param name="str">暗号化されたBase64文字列。</param>
        /// <returns>復号された文字列。</returns>
        public static string DecryptFromBase64String(string str)
        {
            return Decrypt(Convert.FromBase64String(str));
        }

        /// <summary>
        /// 暗号化されたバイト列を復号する。
        /// </summary>
        /// <param name="byt">暗号化されたバイト列。</param>
        /// <returns>復号された文字列。</returns>
        public static string Decrypt(byte[] byt)
        {
            byte[] buff;
            byte[] byte_code = byt;
            // RijndaelManaged defaults to a 128-bit block, CBC mode and PKCS7 padding, so the
            // input must be a whole number of 16-byte blocks.
            using (RijndaelManaged rm = new RijndaelManaged())
            using (MemoryStream ms = new MemoryStream())
            using (CryptoStream cs = new CryptoStream
                (ms, rm.CreateDecryptor(_key, _iv), CryptoStreamMode.Write))
            {
                cs.Write(byte_code, 0, byte_code.Length);
                // Completes the last block and strips the padding; a length or padding mismatch
                // throws CryptographicException here, before ms is read.
                cs.FlushFinalBlock();
                buff = ms.ToArray();
            }

            return _encoder.GetString(buff);
        }

        private static string convSerialKey(bool toKey, string serial)
        {
            if (toKey)
            {
                // Wraps a serial in the prefix and suffix, the form the other branch expects after
                // decryption.
                return _SERNO_PREFIX + serial + _SERNO_SUFFIX;
            }
            else
            {
                Match m = _serNoReg.Match(serial);
                if (m.Success)
                    return m.Result("${serialNo}");
                else
                    return null;
            }
        }

        private static byte[] fromHexString(string str)
        // 16進表記の string から byte[] への変換
        {
            if (string.IsNullOrEmpty(str))
                return null;

            string s     = str.Replace("-", "");
            // An odd digit count drops the last digit: "0A-1B" becomes "0A1B" and two bytes 0x0A
            // and 0x1B, while "0A1" gives only 0x0A.
            int   bCount = s.Length / 2;
            byte[] ba    = new byte[bCount];
            int   p     = 0;
            for (int i = 0; i < bCount; i++)
            {
                // Convert.ToByte with base 16 throws FormatException on any non-hex pair, which
                // callers catch.
                ba[i] = Convert.ToByte(s.Substring(p, 2), 16);
                p += 2;
            }
            return ba;
        }

    }
}
