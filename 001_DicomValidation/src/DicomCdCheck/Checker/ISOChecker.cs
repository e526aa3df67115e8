/*
 * Checks a disc's file system against ISO 9660-style naming rules. Paths may be at most 8
 * directories deep. Base names may be at most 8 characters and extensions at most 3. Only digits,
 * uppercase letters and underscore are allowed. validation(drive) asks CdDriveCheckerEx whether
 * the drive has contents and whether its file system is ISO 9660, then walks every file path and
 * records numbered errors. The overall result is ERROR, PASS, WARNING or NONE. isIsoCheck and
 * checkFileName apply similar rules by walking real folders recursively, with codes 1016/1017 for
 * directory names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using CdDrive;
using DicomValidation.Validation;

namespace DicomCdCheck.Checker
{
    internal class ISOChecker : AbstractValidation, BeforeValidationIF, OutputIF
    {
        /// <summary>
        /// Directory prefixes already reported. A single list serves codes 1012, 1013 and 1015, so
        /// each prefix is reported at most once across them. It is never cleared, so it persists
        /// over repeated calls on the same instance.
        /// </summary>
        private List<string> errDirs = new List<string>();

        public void validation(string drive)
        {
            CdDriveCheckerEx.ContentsType contentsType = CdDriveCheckerEx.GetContentsType(drive);
            if (contentsType == CdDriveCheckerEx.ContentsType.Exist)
            {
                CdDrive.FileSystemInfo fo = CdDriveCheckerEx.GetFileSystemInfo(CdDriveCheckerEx.GetDeviceIdFromDriveLetter(drive));
                if (null != fo && fo.IsISO9660)
                {
                    bool errFlg = false;
                    foreach (string path in fo.FilePaths)
                    {
                        // Depth is the segment count minus one. For example,
                        // "A/B/C/D/E/F/G/H/I/X.DCM" has 10 segments, gives a depth of 9 and raises
                        // 1011.
                        string[] path_dirs = path.Split('/');
                        //ファイル階層８チェック
                        if (path_dirs.Length - 1 > 8)
                        {
                            setError(1011, new string[] { path });
                            errFlg = true;
                        }
                        // cnt is the 1-based position of the segment. cnt < path_dirs.Length means
                        // the segment is a directory, which is reported as the joined prefix up to
                        // it; otherwise it is the file name, reported as the full path. For
                        // example, "DICOM/LONGDIRNAM/IM1" flags "DICOM/LONGDIRNAM".
                        int cnt = 0;
                        foreach (string dir in path_dirs)
                        {
                            cnt++;
                            //8文字超え判定
                            string[] path_info = dir.Split('.');
                            if (path_info[0].Length > 8)
                            {
                                if (cnt < path_dirs.Length)
                                {
                                    string err_dir = String.Join("/", path_dirs, 0, cnt);
                                    if (!errDirs.Contains(err_dir))
                                    {
                                        setError(1012, new string[] { err_dir });
                                        errDirs.Add(err_dir);
                                        errFlg = true;
                                    }
                                }
                                else
                                {
                                    setError(1012, new string[] { path });
                                    errFlg = true;
                                }
                            }
                            //記号チェック
                            if (path_info.Length > 2 || isProhibitionString(path_info[0]))
                            {
                                if (cnt < path_dirs.Length)
                                {
                                    string err_dir = String.Join("/", path_dirs, 0, cnt);
                                    if (!errDirs.Contains(err_dir))
                                    {
                                        setError(1013, new string[] { err_dir });
                                        errDirs.Add(err_dir);
                                        errFlg = true;
                                    }
                                }
                                else
                                {
                                    setError(1013, new string[] { path });
                                    errFlg = true;
                                }
                            }
                            // The text after the last dot is the extension: more than 3 characters
                            // raises 1014 and forbidden characters raise 1015, both reported with
                            // the full path. An empty extension on a directory segment, meaning a
                            // name ending in '.', raises 1015 for that directory's prefix.
                            if (path_info.Length > 1)
                            {
                                //拡張子判定
                                if (path_info[path_info.Length - 1].Length > 3)
                                {
                                    setError(1014, new string[] { path });
                                    errFlg = true;
                                }
                                else if (path_info[path_info.Length - 1].Length > 0)
                                {
                                    if (isProhibitionString(path_info[path_info.Length - 1]))
                                    {
                                        setError(1015, new string[] { path });
                                        errFlg = true;
                                    }
                                }
                                else if (cnt < path_dirs.Length)
                                {
                                    string err_dir = String.Join("/", path_dirs, 0, cnt);
                                    if (!errDirs.Contains(err_dir))
                                    {
                                        setError(1015, new string[] { err_dir });
                                        errDirs.Add(err_dir);
                                        errFlg = true;
                                    }
                                }                                
                            }
                        }
                    }
                    // Any error recorded during the walk makes the result ERROR; otherwise it is
                    // PASS.
                    validate.setValidate(errFlg ? Validate.RSULT.ERROR : Validate.RSULT.PASS);
                }
                else
                {
                    // There are contents, but no file-system info was obtained or it is not ISO
                    // 9660, so the drive is reported as 1018 with only a WARNING.
                    setError(1018, new string[] { drive });
                    validate.setValidate(Validate.RSULT.WARNING);
                }
            }
            else
            {
                // When the drive has no readable contents, the result is NONE and no errors are
                // recorded.
                validate.setValidate(Validate.RSULT.NONE);
            }
        }

        /// <summary>
        /// Recursively checks the files and subdirectories of folder. index is folder's depth; at
        /// index 8 every subdirectory is reported as too deep. Returns true if any error occurred
        /// anywhere in this subtree.
        /// </summary>
        private bool isIsoCheck(string folder, int index)
        {

            bool errFlg = false;
            foreach (string filePath in Directory.GetFiles(folder + @"\"))
            {
                if (!checkFileName(filePath)){
                    errFlg = true;
                }
            }

            foreach (string dir in Directory.GetDirectories(folder))
            {
                //８文字超え判定
                FileInfo fi = new FileInfo(dir);
                string path = fi.Name;
                if (index == 8)
                {
                    setError(1011, new string[] { dir });
                    errFlg = true;
                }

                if (path.Length > 8)
                {
                    setError(1016, new string[] { dir });
                    errFlg = true;
                }

                //記号チェック
                if (isProhibitionString(path))
                {
                    setError(1017, new string[] { dir });
                    errFlg = true;
                }

                //階層チェック
                if (isIsoCheck(dir, index + 1))
                {
                    errFlg = true;
                }

            }
            return errFlg;
        }

        /// <summary>
        /// Stops at the first rule that fails, in the order 1012, 1013, 1014, 1015, so a file gets
        /// at most one error. For example, "IMAGE0001.DCM" has a 9-character base name and reports
        /// 1012 only. The regex strips the leading dot from FileInfo.Extension.
        /// </summary>
        private bool checkFileName(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            //拡張子除去
            string path = Path.GetFileNameWithoutExtension(fi.Name);
            Regex re = new Regex(@"^\.");
            string ext = re.Replace(fi.Extension, "");

            if (path.Length > 8)
            {
                setError(1012, new string[] { filePath });
                return false;
            }

            if (isProhibitionString(path))
            {
                setError(1013, new string[] { filePath });
                return false;
            }

            if (ext.Length > 3)
            {
                setError(1014, new string[] { filePath });
                return false;
            }

            if (isProhibitionString(ext))
            {
                setError(1015, new string[] { filePath });
                return false;
            }
            return true;

        }

        /// <summary>
        /// Returns true on the first byte outside '0'–'9', 'A'–'Z' and '_', so lowercase letters,
        /// dots and hyphens are forbidden. ASCII encoding turns non-ASCII characters into '?',
        /// which is also forbidden. An empty string returns false.
        /// </summary>
        private bool isProhibitionString(string str)
        {
            byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(str);
            foreach (byte ch in asciiBytes)
            {
                //禁止文字列か？
                if (((0x30 <= ch) && (ch <= 0x39)) || ((0x41 <= ch) && (ch <= 0x5A)) || ch == 0x5F) { }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
