/*
 * Tracks whether the license agreement was accepted by the presence of a marker file under the
 * common application data folder, and reads the agreement text shipped beside the assembly. Every
 * method swallows exceptions and falls back to a default.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace DORSAREN.PDILv3Checker.LicenseManage
{
    public static class EULA
    {

        public static string DefaultEULAFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EULA.txt");
        public static string DefaultEULAAcceptedFilePath = System.IO.Path.Combine( System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),"PDIChecker"),"EULAAccepted.dat");

        public static bool RequiredShowEULA()
        {
            try
            {
                return !System.IO.File.Exists(DefaultEULAAcceptedFilePath);
            }
            catch
            {
            }
            // Reached only when the existence check throws, in which case the agreement is shown
            // again.
            return true;
        }

       

        public static string GetEULA()
        {
            string result = string.Empty;
            try
            {
                // The text file is decoded as Shift_JIS; on any read failure the caller gets an
                // empty string.
                result = System.IO.File.ReadAllText(DefaultEULAFilePath, Encoding.GetEncoding("Shift_JIS"));
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// EULAに同意したことを記録する
        /// </summary>
        public static void AcceptEULA()
        {
            try
            {
                System.IO.File.Create(DefaultEULAAcceptedFilePath).Close();
            }
            catch
            {
            }
        }

    }


}
