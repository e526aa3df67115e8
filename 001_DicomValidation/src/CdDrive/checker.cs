/*
 * Queries CD/DVD drives by running the cdrtools command-line programs through the command
 * interpreter and parsing their text output, and checks whether a path is the root of a CD-ROM
 * drive. GetDeviceInfos must run first: it fills a static list of WMI Win32_CDROMDrive entries and
 * links them to the bus addresses printed by cdrecord -scanbus. The capability, media and
 * file-system queries throw until that list exists, and they later use it to map a bus address
 * back to a drive letter. Every process launch shares one static ProcessStartInfo, and each query
 * only replaces its Arguments before starting. Results come back as plain DeviceInfo,
 * DeviceCapabilities, MediaInfo and FileSystemInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Management;

namespace CdDrive
{
    public static class CdDriveCheckerEx
    {
        /// <summary>
        /// Subfolder next to the executing assembly that must hold cdrecord.exe and isoinfo.exe;
        /// the static constructor makes it the working directory, and each query checks that its
        /// executable exists there.
        /// </summary>
        private static readonly string CALL_EXE_DIR     = "cdrtools";
        /// <summary>
        /// Set up once by the static constructor and reused by every query, which only overwrites
        /// Arguments before starting its process.
        /// </summary>
        private static          ProcessStartInfo psi    = null;
        
        /// <summary>
        /// Windowsに登録されているDrive情報
        /// </summary>
        private class WMI_Win32_CDROMDrive : IComparable
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="deviceId">DeviceId</param>
            /// <param name="caption">drive</param>
            public WMI_Win32_CDROMDrive(string deviceId, string caption, string drive, string device)
            {
                // DeviceId receives the "port,target,lun" string built in initWMICdDriveInfoList
                // so that setDriveLetter can compare it with a scanbus DeviceID; ExtDeviceId stays
                // empty until setDriveLetter links a scanbus device to this entry.
                this.DeviceUId      = deviceId;
                this.Caption        = caption;
                this.Drive          = drive;
                DeviceId            = device;
                ExtDeviceId         = string.Empty;
            }

            /// <summary>
            /// PnPDeviceID
            /// </summary>
            public string DeviceUId;
            /// <summary>
            /// drive
            /// </summary>
            public string Caption;

            /// <summary>
            /// DriveLetter
            /// </summary>
            public string Drive;

            /// <summary>
            /// cdrecord等で使用するDeviceID
            /// </summary>
            public string DeviceId;

            /// <summary>
            /// Win32_CDROMDriveを解析してCheckerで使用できる形にキャッシュしたID
            /// </summary>
            public string ExtDeviceId;

            #region IComparable メンバ

            /// <summary>
            /// IComparable
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public int CompareTo(object obj)
            {
                WMI_Win32_CDROMDrive other = (WMI_Win32_CDROMDrive)obj;

                // Both IDs are left-padded with '0' to a common length so a longer leading number
                // sorts after a shorter one: "10,0,0" against "2,0,0" compares as "10,0,0" against
                // "02,0,0", which puts the port 2 entry first.
                int    iMaxLength  = Math.Max(this.DeviceId.Length, other.DeviceId.Length);
                string thiz        = this.DeviceId.PadLeft(iMaxLength, '0');
                string that        = other.DeviceId.PadLeft(iMaxLength, '0');

                return thiz.CompareTo(that);
            }

            #endregion
        }
            
        /// <summary>
        /// WMIから得られたCDDrive共通リスト
        /// GetDeviceInfos()で設定される
        /// </summary>
        private static List<WMI_Win32_CDROMDrive> _wmiCdDriveInfoList = null;
        
        /// <summary>
        /// コンテンツタイプ
        /// </summary>
        public enum ContentsType
        {
            /// <summary>
            /// フォルダが存在しない
            /// </summary>
            NoExist = 0,
            /// <summary>
            /// CD Driveではない
            /// </summary>
            NoCD,
            /// <summary>
            /// フォルダが存在する
            /// </summary>
            Exist,
        }
        /// <summary>
        /// DriveType定義
        /// </summary>
        private enum DriveType
        {
            /// <summary>
            /// 判定不可
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// パスが無効
            /// </summary>
            NoRootDir,
            /// <summary>
            /// リムーバブル
            /// </summary>
            Removable,
            /// <summary>
            /// ハードディスク
            /// </summary>
            Fixed,
            /// <summary>
            /// ネットワーク
            /// </summary>
            Remote,
            /// <summary>
            /// CD-ROM
            /// </summary>
            CDROM,
            /// <summary>
            /// RAMディスク
            /// </summary>
            RAMDisk,
        }

        /// <summary>
        /// ドライブタイプを取得する(kernel32.dllのWin32APIを属性で呼び出し)
        /// </summary>
        /// <param name="nDrive">パス</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError=false, CharSet=CharSet.Auto)]
        private static extern int GetDriveType([MarshalAs(UnmanagedType.LPTStr)]string nDrive);


        /// <summary>
        /// Every query runs its program as "cmd /c ..." through the interpreter named by ComSpec,
        /// so redirections such as 2&gt;&amp;1 in the arguments are handled by the interpreter;
        /// only standard output is captured and no window is shown.
        /// </summary>
        static CdDriveCheckerEx()
        {
            psi = new ProcessStartInfo();
            psi.FileName                 = Environment.GetEnvironmentVariable("ComSpec");
            psi.RedirectStandardInput    = false;
            psi.RedirectStandardOutput   = true;
            psi.UseShellExecute          = false;
            psi.CreateNoWindow           = true;
            // Because this cdrtools folder is the working directory, the bare names "cdrecord.exe"
            // and "isoinfo.exe" in the command lines are found here.
            psi.WorkingDirectory         = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), CALL_EXE_DIR);
        }

        #region DeviceInfo
        /// <summary>
        /// デバイスリストを取得
        /// </summary>
        /// <returns></returns>
        public  static DeviceInfo[] GetDeviceInfos()
        {
            // Fails before anything is launched if cdrecord.exe is missing from the working
            // directory.
            string execPath = Path.Combine(psi.WorkingDirectory, "cdrecord.exe");
            if (!File.Exists(execPath))
            {
                throw new ApplicationException(string.Format("実行に必要なモジュールが存在しません。[{0}]", execPath));
            }

            // WMI情報の取得
            initWMICdDriveInfoList();

            // The WMI list has just been rebuilt, which is what lets the other queries run
            // afterwards; next, cdrecord -scanbus lists the bus-addressed devices.
            StringBuilder sb = new StringBuilder();
            sb.Append("/c cdrecord.exe");
            sb.Append(" -scanbus");

            psi.Arguments = sb.ToString();

            // All output is read before WaitForExit so the child cannot stall on a full output
            // pipe; Close and Dispose then release the process handle.
            Process proc = Process.Start(psi);
            string sout = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            List<DeviceInfo> devList = new List<DeviceInfo>();
            foreach (string line1 in sout.Split('\n'))
            {
                // Only tab-indented lines ending in "Removable CD-ROM" are taken as drives, and
                // every other scanbus line is skipped.
                if (   line1.StartsWith("\t")
                    && line1.EndsWith("Removable CD-ROM"))
                {
                    // The leading tab makes param[0] empty, so param[1] is the bus address stored
                    // as DeviceID and param[2] is the descriptive text, which is cut just after
                    // its last apostrophe.
                    string[] param = line1.Split('\t');
                    DeviceInfo devInfo = new DeviceInfo();
                    devInfo.DeviceID    = param[1];                    
                    devInfo.DeviceText  = param[2].Substring(0, param[2].LastIndexOf("'") + 1);

                    // Splitting on apostrophes puts the three quoted fields at odd indexes: "'A '
                    // 'B ' 'C'" gives ["", "A ", " ", "B ", " ", "C", ""], so [1], [3] and [5] are
                    // vendor, identification and revision, each with trailing spaces trimmed.
                    string[] param2 = devInfo.DeviceText.Split('\'');
                    devInfo.VenderInfo      = param2[1].TrimEnd();
                    devInfo.Identification  = param2[3].TrimEnd();
                    devInfo.Revision        = param2[5].TrimEnd();
                    

                    devList.Add(devInfo);
                }
            }
            // ドライブレターの取得
            setDriveLetter(devList);
            // Sorting by DriveLetter happens only after setDriveLetter has filled in the letters;
            // a device that got no letter keeps an empty string and sorts first.
            devList.Sort();
            return devList.ToArray();
        }
        #endregion

        #region DeviceCapabilities
        /// <summary>
        /// デバイス情報からデバイス能力を取得
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public  static DeviceCapabilities GetDeviceInfo(DeviceInfo deviceInfo)
        {
            // Overload that passes on only the DeviceID of a DeviceInfo returned by
            // GetDeviceInfos.
            return GetDeviceInfo(deviceInfo.DeviceID);
        }

        /// <summary>
        /// Runs cdrecord -prcap for one bus address, such as a DeviceID from GetDeviceInfos, and
        /// builds a DeviceCapabilities from output lines matched either by prefix or by their exact
        /// full text.
        /// </summary>
        public static DeviceCapabilities GetDeviceInfo(string device)
        {
            // _wmiCdDriveInfoList is null until GetDeviceInfos has run, and getDriveLetter at the
            // end of this method needs it.
            if (_wmiCdDriveInfoList == null)
            {
                throw new ApplicationException("必要な初期処理が行われていません。\nGetDeviceInfos()を先に呼び出ししてください。");
            }

            string execPath = Path.Combine(psi.WorkingDirectory, "cdrecord.exe");
            if (!File.Exists(execPath))
            {
                throw new ApplicationException(string.Format("実行に必要なモジュールが存在しません。[{0}]", execPath));
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("/c cdrecord.exe");
            // quoteDevice wraps the ID in double quotes after stripping quote and percent
            // characters from it.
            sb.Append(" dev=" + quoteDevice(device));
            sb.Append(" -prcap");            
            // Only standard output is redirected, so 2>&1 makes the interpreter fold standard
            // error into the captured stream.
            sb.Append(" 2>&1");

            psi.Arguments = sb.ToString();

            Process proc = Process.Start(psi);
            string sout = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            DeviceCapabilities devCap = new DeviceCapabilities();
            foreach (string line1 in sout.Split('\n'))
            {
                if (line1.StartsWith("Vendor_info"))
                {
                    // Vendor, identification and revision lines carry quoted values; getName keeps
                    // only the text after the first apostrophe.
                    devCap.VenderInfo       = getName(line1);
                }
                else if (line1.StartsWith("Identifikation"))
                {
                    devCap.Identification   = getName(line1);
                }
                else if (line1.StartsWith("Revision"))
                {
                    devCap.Revision         = getName(line1);
                }
                else if (line1 == "  Does read CD-R media")
                {
                    // Each capability flag becomes true only when its whole line matches exactly,
                    // two leading spaces included; any flag whose line never appears stays false.
                    devCap.IsReadCDR        = true;
                }
                else if (line1 == "  Does read CD-RW media")
                {
                    devCap.IsReadCDRW       = true;
                }
                else if (line1 == "  Does read DVD-ROM media")
                {
                    devCap.IsReadDVDROM     = true;
                }
                else if (line1 == "  Does read DVD-R media")
                {
                    devCap.IsReadDVDR       = true;
                }
                else if (line1 == "  Does read DVD-RAM media")
                {
                    devCap.IsReadDVDRAM     = true;
                }
                else if (line1 == "  Does write CD-R media")
                {
                    devCap.IsWriteCDR       = true;
                }
                else if (line1 == "  Does write CD-RW media")
                {
                    devCap.IsWriteCDRW      = true;
                }
                else if (line1 == "  Does write DVD-R media")
                {
                    devCap.IsWriteDVDR      = true;
                }
                else if (line1 == "  Does write DVD-RAM media")
                {
                    devCap.IsWriteDVDRAM    = true;
                }
                else if (line1 == "  Does support Buffer-Underrun-Free recording")
                {
                    devCap.IsSupportBufferUnderrunFree = true;
                }
                else if (line1.StartsWith("  Maximum read  speed"))
                {
                    //   Maximum read  speed : CD 32x =  4800 kB/s DVD  8x = 11080 kB/s
                    string param1 = line1.Substring(line1.IndexOf("CD ") + 3);
                    // Traced with the line above: the text after "CD " is "32x =  4800 ...", and
                    // cutting before the first "x" leaves "32"; after "DVD " the text is " 8x =
                    // ...", which gives " 8", and int.Parse accepts that as 8.
                    devCap.CDMaxReadSpeed  = int.Parse(param1.Substring(0, param1.IndexOf("x")));
                    string param2 = line1.Substring(line1.IndexOf("DVD ") + 4);
                    devCap.DVDMaxReadSpeed = int.Parse(param2.Substring(0, param2.IndexOf("x")));
                }
                else if (line1.StartsWith("  Maximum write speed"))
                {
                    //   Maximum write speed : CD 24x =  3600 kB/s DVD  8x = 11080 kB/s
                    string param1 = line1.Substring(line1.IndexOf("CD ") + 3);
                    // Same parsing as for the read speeds: "CD 24x" yields 24 and "DVD  8x" yields
                    // 8.
                    devCap.CDMaxWriteSpeed  = int.Parse(param1.Substring(0, param1.IndexOf("x")));
                    string param2 = line1.Substring(line1.IndexOf("DVD ") + 4);
                    devCap.DVDMaxWriteSpeed = int.Parse(param2.Substring(0, param2.IndexOf("x")));
                }
                else if (line1.StartsWith("  Number of supported write speeds"))
                {
                    string param1 = line1.Substring(line1.IndexOf(":") + 1);
                    param1.Trim();
                    // The count after the colon sizes both speed tables, so this line must come
                    // before the "Write speed #" lines, which store values into these arrays by
                    // index.
                    devCap.CDWriteSpeed  = new int[int.Parse(param1)];
                    devCap.DVDWriteSpeed = new int[int.Parse(param1)];
                }
                else if (line1.StartsWith("  Write speed #"))
                {
                    // The index is the text between "#" and the next colon, parsed as an integer;
                    // the CD and DVD speeds on the same line are then read the same way as the
                    // maximum speeds.
                    string iPos = line1.Substring(line1.IndexOf("#") + 1);
                    iPos = iPos.Substring(0, iPos.IndexOf(":"));
                    iPos.Trim();
                    string param1 = line1.Substring(line1.IndexOf("CD ") + 3);
                    devCap.CDWriteSpeed[int.Parse(iPos)]  = int.Parse(param1.Substring(0, param1.IndexOf("x")));
                    string param2 = line1.Substring(line1.IndexOf("DVD ") + 4);
                    devCap.DVDWriteSpeed[int.Parse(iPos)]  = int.Parse(param2.Substring(0, param2.IndexOf("x")));
                }
            }

            // When no speed table was printed, a CD-R writer gets a one-entry table holding its
            // maximum write speed; a drive that cannot write CD-R keeps a null CDWriteSpeed.
            if (  (devCap.CDWriteSpeed == null)
               && (devCap.IsWriteCDR))
            {
                devCap.CDWriteSpeed     = new int[]{ devCap.CDMaxWriteSpeed };
            }
            // The same fallback applies to DVD-R writers, using DVDMaxWriteSpeed.
            if (  (devCap.DVDWriteSpeed == null)
               && (devCap.IsWriteDVDR))
            {
                devCap.DVDWriteSpeed    = new int[]{ devCap.DVDMaxWriteSpeed };
            }
            // The drive letter comes from the WMI entry that GetDeviceInfos linked to this bus
            // address; it is empty if no entry was linked.
            devCap.DriveLetter = getDriveLetter(device);

            return devCap;
        }
        #endregion

        #region DisketInfo
        /// <summary>
        /// DeviceIDからディスク情報を取得
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public  static MediaInfo GetMediaInfo(DeviceInfo deviceInfo)
        {
            return GetMediaInfo(deviceInfo.DeviceID);
        }

        /// <summary>
        /// DeviceIDからディスク情報を取得
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public  static MediaInfo GetMediaInfo(string device)
        {            
            // Same preconditions as GetDeviceInfo: GetDeviceInfos must have run and cdrecord.exe
            // must exist. The query here is cdrecord -minfo, with standard error merged into the
            // output.
            if (_wmiCdDriveInfoList == null)
            {
                throw new ApplicationException("必要な初期処理が行われていません。\nGetDeviceInfos()を先に呼び出ししてください。");
            }

            string execPath = Path.Combine(psi.WorkingDirectory, "cdrecord.exe");
            if (!File.Exists(execPath))
            {
                throw new ApplicationException(string.Format("実行に必要なモジュールが存在しません。[{0}]", execPath));
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("/c cdrecord.exe");
            sb.Append(" dev=" + quoteDevice(device));
            sb.Append(" -minfo");
            sb.Append(" 2>&1");

            psi.Arguments = sb.ToString();

            Process proc = Process.Start(psi);
            string sout = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            MediaInfo mediaInfo = new MediaInfo();
            foreach (string line1 in sout.Split('\n'))
            {
                if (line1.StartsWith("data type:"))
                {
                    // Each value is the trimmed text after its label; a label missing from the
                    // output leaves its field as the default empty string.
                    mediaInfo.DataType = line1.Substring("data type:".Length).Trim();
                }
                else if (line1.StartsWith("disk status:"))
                {
                    mediaInfo.DiskStatus = line1.Substring("disk status:".Length).Trim();
                }
                else if (line1.StartsWith("session status:"))
                {
                    mediaInfo.SessionStatus = line1.Substring("session status:".Length).Trim();
                }
                else if (line1.StartsWith("Disk type:"))
                {
                    mediaInfo.DiskType = line1.Substring("Disk type:".Length).Trim();
                }
                else if (line1.StartsWith("Disk id:"))
                {
                    mediaInfo.DiskId = line1.Substring("Disk id:".Length).Trim();
                }
                else if (line1.StartsWith("Disk Is erasable"))
                {
                    // Erasability is true if any line starts with this text, and false otherwise.
                    mediaInfo.IsErasable = true;
                }
            }
            // When neither a data type nor a disk status was found, the caller receives null
            // instead of an object with empty fields.
            if (  (mediaInfo.DataType == string.Empty) 
               && (mediaInfo.DiskStatus == string.Empty))
            {
                mediaInfo = null;
            }

            return mediaInfo;
        }
        #endregion

        #region FileSystemInfo
        /// <summary>
        ///  DeviceIDからDiskInfoを取得
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        public  static FileSystemInfo GetFileSystemInfo(DeviceInfo deviceInfo)
        {
            return GetFileSystemInfo(deviceInfo.DeviceID);
        }

        /// <summary>
        ///  DeviceIDからDiskInfoを取得
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public  static FileSystemInfo GetFileSystemInfo(string device)
        {
            // Uses isoinfo.exe from the same folder and, like the other queries, needs the WMI
            // list to exist, although only the device string is passed on.
            if (_wmiCdDriveInfoList == null)
            {
                throw new ApplicationException("必要な初期処理が行われていません。\nGetDeviceInfos()を先に呼び出ししてください。");
            }

            string execPath = Path.Combine(psi.WorkingDirectory, "isoinfo.exe");
            if (!File.Exists(execPath))
            {
                throw new ApplicationException(string.Format("実行に必要なモジュールが存在しません。[{0}]", execPath));
            }

            FileSystemInfo fsInfo   = new FileSystemInfo();
            Process        proc     = null;
            StringBuilder  sb       = null;
            string         sout     = string.Empty;

            // First pass runs isoinfo -d, and its output is only searched for the text "is in ISO
            // 9660 format".
            sb = new StringBuilder();
            sb.Append("/c isoinfo.exe");
            sb.Append(" dev=" + quoteDevice(device));
            sb.Append(" -d");
            sb.Append(" 2>&1");

            psi.Arguments   = sb.ToString();

            proc            = Process.Start(psi);
            sout            = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            fsInfo.IsISO9660 = new Regex("is in ISO 9660 format").IsMatch(sout);
            if (!fsInfo.IsISO9660)
            {
                // When the medium is not ISO 9660, FilePaths stays an empty array and no listing
                // is run.
                return fsInfo;
            }

            // Second pass runs isoinfo -l, where header lines name the current folder and entry
            // lines give the names inside it.
            sb = new StringBuilder();
            sb.Append("/c isoinfo.exe");
            sb.Append(" dev=" + quoteDevice(device));
            sb.Append(" -l");
            sb.Append(" 2>&1");

            psi.Arguments   = sb.ToString();

            proc            = Process.Start(psi);
            sout            = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();
            proc.Close();
            proc.Dispose();

            string[]      aLine               = sout.Split('\n');
            string        currentFolder       = string.Empty;
            // Matches entry lines: ten hyphens, then a run of word, digit, space, '|' or '['
            // characters, then "] ", the name captured as file, and a ";1" suffix. Optional
            // trailing whitespace follows, which also absorbs a carriage return left by splitting
            // on '\n'. Entries without ";1" are not collected.
            Regex         folderAndFile       = new Regex("-{10}[|\\w|\\d|\\[|\\s]*\\] (?<file>.*);1(\\s)*$");
            List<string>  pathList            = new List<string>();

            foreach (string line1 in aLine)
            {
                if (line1.StartsWith("Directory listing of "))
                {
                    // Every following entry belongs to this folder until the next header line.
                    currentFolder = line1.Substring("Directory listing of ".Length).Trim();
                }
                else
                {
                    Match m = folderAndFile.Match(line1);
                    if (m.Success)
                    {
                        // Folder and name are joined as they stand, with no separator added; the
                        // ";1" suffix is left out because it lies outside the captured group.
                        string file1Path = string.Format("{0}{1}", currentFolder, m.Result("${file}"));
                        pathList.Add(file1Path);
                    }
                }
            }
            fsInfo.FilePaths = pathList.ToArray();
            return fsInfo;
        }
        #endregion

        #region Check
        /// <summary>
        /// パスがCD-ROM上に存在するかどうかを検証
        /// </summary>
        /// <param name="drive">パス</param>
        public static ContentsType GetContentsType(string drive)
        {
            // A path that is not the root of a CD-ROM drive is reported as NoCD before any
            // existence check, so even a subfolder on a CD gives NoCD.
            if (CheckCDDrivePath(drive) == false)
            {
                return ContentsType.NoCD;
            }
            string fullPath;

            fullPath = Path.GetFullPath(drive);
            // For a CD root, NoExist means Directory.Exists returned false for it; otherwise the
            // result is Exist.
            if (!Directory.Exists(fullPath))
            {
                return ContentsType.NoExist;
            }
            return ContentsType.Exist;
        }

        /// <summary>
        /// パスがCD-ROM上に存在する（CDとしてマウントされている）かどうかを検証
        /// </summary>
        /// <param name="path">パス</param>
        public static bool CheckCDDrivePath(string path)
        {
            // Relative paths are rejected first so that GetPathRoot yields a drive root.
            if (Path.IsPathRooted(path) == false)
            {
                return false;
            }

            // Only a drive root passes: for "D:\" the root and the full path match, while
            // "D:\dicom" has root "D:\" and is rejected.
            string rootPath     = Path.GetFullPath(Path.GetPathRoot(path));
            if (rootPath != Path.GetFullPath(path))
            {
                return false;
            }

            // The value returned by GetDriveType is compared with the enum value CDROM, which is 5
            // by the enum's order, the Win32 DRIVE_CDROM code.
            if (GetDriveType(rootPath) != (int)DriveType.CDROM)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ドライブ文字からデバイス文字を取得
        /// </summary>
        /// <param name="driveLetter">ドライブ文字</param>
        /// <returns></returns>
        public static string GetDeviceIdFromDriveLetter(string driveLetter)
        {
            // Matches on the first two characters of each WMI drive, such as "D:", so both "D:\"
            // and "D:\x" match. The result is the ExtDeviceId set by GetDeviceInfos, which is
            // empty if nothing was linked, and string.Empty when no drive matches. The list must
            // already be built.
            foreach (WMI_Win32_CDROMDrive obj1 in _wmiCdDriveInfoList)
            {
                if (driveLetter.StartsWith(obj1.Drive.Substring(0, 2)))
                {
                    return obj1.ExtDeviceId;
                }
            }
            return string.Empty;
        }
        #endregion
        #region private method
        /// <summary>
        /// Win32_CDROMDrive情報リストの初期化
        /// </summary>
        private static void initWMICdDriveInfoList()
        {
            // A fresh list is created on each call, so entries from an earlier scan never remain.
            _wmiCdDriveInfoList = new List<WMI_Win32_CDROMDrive>();

            // SCSIPort, SCSITargetId and SCSILogicalUnit are selected so each drive can carry a
            // "port,target,lun" ID to compare with cdrecord bus addresses.
            string WMIPath = "Select DeviceID,Caption,Drive,SCSIPort,SCSITargetId,SCSILogicalUnit "
                           + "From Win32_CDROMDrive";
        
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(WMIPath))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    // Example: port 1, target 0 and unit 0 give the DeviceId "1,0,0", while
                    // DeviceId, Caption and Drive are copied straight from WMI.
                    WMI_Win32_CDROMDrive data = new WMI_Win32_CDROMDrive((string)obj.GetPropertyValue("DeviceID"), 
                                                                       (string)obj.GetPropertyValue("Caption"), 
                                                                       (string)obj.GetPropertyValue("Drive"), 
                                                                       string.Format("{0},{1},{2}", obj.GetPropertyValue("SCSIPort")
                                                                                                  , obj.GetPropertyValue("SCSITargetId")
                                                                                                  , obj.GetPropertyValue("SCSILogicalUnit")));
                    _wmiCdDriveInfoList.Add(data);
                }
            }

            // Sorting by the padded bus ID fixes the order that setDriveLetter relies on when it
            // pairs devices by position.
            _wmiCdDriveInfoList.Sort();
        }

        /// <summary>
        /// 項目名／項目値の項目値を取得する
        /// </summary>
        /// <param name="targetText"></param>
        /// <returns></returns>
        private static string getName(string targetText)
        {
            // Example: "Vendor_info    : 'ABC    '" becomes "ABC    '" after the first apostrophe,
            // and trimming spaces and apostrophes from both ends leaves "ABC". A line with no
            // apostrophe gives IndexOf -1, so the whole line is trimmed.
            string tmpTargetText = targetText.Substring(targetText.IndexOf('\'') + 1);
            return tmpTargetText.Trim(' ', '\'');
        }

        /// <summary>
        /// コマンドラインに渡すデバイスIDを引用符で囲む
        /// </summary>
        /// <param name="device">デバイスID</param>
        /// <returns></returns>
        private static string quoteDevice(string device)
        {
            // Null becomes an empty string, and double quotes and percent signs are removed so the
            // value cannot end the quoted argument early or be read by the command interpreter as
            // a variable reference.
            string safeDevice = (device ?? string.Empty).Replace("\"", string.Empty).Replace("%", string.Empty);
            return "\"" + safeDevice + "\"";
        }

        /// <summary>
        /// ドライブ一の取得
        /// </summary>
        /// <param name="devList"></param>
        private static void setDriveLetter(List<DeviceInfo> devList)
        {
            // Only Windows NT platforms get drive letters; on any other platform DriveLetter stays
            // empty.
            OperatingSystem os = System.Environment.OSVersion;

            // Win以外は処理を終了する
            if (os.Platform != PlatformID.Win32NT)
            {
                return;
            }

            for (int iLoop = 0; iLoop < devList.Count; iLoop++)
            {
                // Before major version 6, a device is linked to the WMI entry whose
                // "port,target,lun" ID equals its scanbus DeviceID. From version 6 on, the i-th
                // device in scanbus order is linked to the i-th WMI entry in sorted order, without
                // comparing IDs.
                if ( os.Version.Major < 6 )
                {
                    foreach (WMI_Win32_CDROMDrive obj1 in _wmiCdDriveInfoList)
                    {
                        if (devList[iLoop].DeviceID == obj1.DeviceId)
                        {
                            devList[iLoop].DriveLetter = obj1.Drive;
                            // Recording the scanbus ID on the WMI entry is what lets
                            // getDriveLetter and GetDeviceIdFromDriveLetter translate between bus
                            // addresses and drive letters later.
                            obj1.ExtDeviceId           = devList[iLoop].DeviceID;
                            break;
                        }
                    }
                }
                else
                {
                    devList[iLoop].DriveLetter = _wmiCdDriveInfoList[iLoop].Drive;
                    _wmiCdDriveInfoList[iLoop].ExtDeviceId      = devList[iLoop].DeviceID;
                }
            }
        }

        /// <summary>
        /// デバイスIDからドライブ文字を取得
        /// </summary>
        /// <param name="dviceId">デバイスID</param>
        /// <returns></returns>
        private static string getDriveLetter(string dviceId)
        {
            // Returns the drive of the first WMI entry whose linked scanbus ID equals the given
            // one, or string.Empty when there is none.
            foreach (WMI_Win32_CDROMDrive obj1 in _wmiCdDriveInfoList)
            {
                if (obj1.ExtDeviceId == dviceId)
                {
                    return obj1.Drive;
                }
            }
            return string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// デバイス情報
    /// </summary>
    public class DeviceInfo : IComparable
    {
        /// <summary>
        /// DeviceID
        /// </summary>
        public string DeviceID          = string.Empty;
        /// <summary>
        /// デバイス表示文字列
        /// </summary>
        public string DeviceText        = string.Empty;
        /// <summary>
        /// ベンダー情報
        /// </summary>
        public string VenderInfo        = string.Empty;
        /// <summary>
        /// 製品識別
        /// </summary>
        public string Identification    = string.Empty;
        /// <summary>
        /// リビジョン
        /// </summary>
        public string Revision          = string.Empty;
        /// <summary>
        /// ドライブ文字
        /// </summary>
        public string DriveLetter       = string.Empty;

        public override string ToString()
        {
            // Shows only the drive letter, so a device without a letter displays as an empty
            // string.
            return string.Format("{0}", DriveLetter);
        }

        #region IComparable メンバ

        /// <summary>
        /// IComparable
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            DeviceInfo other = (DeviceInfo)obj;
            // Orders devices by drive letter, which is how GetDeviceInfos sorts its result.
            return DriveLetter.CompareTo(other.DriveLetter);
        }

        #endregion
    }

    /// <summary>
    /// デバイス能力
    /// </summary>
    public class DeviceCapabilities
    {
        public bool   IsReadCDR;
        public bool   IsReadCDRW;
        public bool   IsReadDVDROM;
        public bool   IsReadDVDR;
        public bool   IsReadDVDRAM;
        public bool   IsWriteCDR;
        public bool   IsWriteCDRW;
        public bool   IsWriteDVDR;
        public bool   IsWriteDVDRAM;
        public bool   IsSupportBufferUnderrunFree;
        public int    CDMaxReadSpeed;
        public int    CDMaxWriteSpeed;
        public int    DVDMaxReadSpeed;
        public int    DVDMaxWriteSpeed;
        /// <summary>
        /// Stays null unless a speed count was printed or the CD-R fallback in GetDeviceInfo filled
        /// it.
        /// </summary>
        public int[]  CDWriteSpeed;
        public int[]  DVDWriteSpeed;
        public string VenderInfo        = string.Empty;
        public string Identification    = string.Empty;
        public string Revision          = string.Empty;
        public string DriveLetter       = string.Empty;
    }

    /// <summary>
    /// ディスク情報
    /// </summary>
    public class MediaInfo
    {
        public bool   IsErasable;
        /// <summary>
        /// GetMediaInfo returns null instead of an instance when this field and DiskStatus both
        /// stay empty.
        /// </summary>
        public string DataType          = string.Empty;
        public string DiskStatus        = string.Empty;
        public string SessionStatus     = string.Empty;
        public string DiskType          = string.Empty;
        public string DiskId            = string.Empty;
    }

    /// <summary>
    /// ファイルシステム情報
    /// </summary>
    public class FileSystemInfo
    {
        public bool     IsISO9660;
        /// <summary>
        /// Empty when the medium is not ISO 9660; otherwise it holds the folder-plus-name paths
        /// from the listing.
        /// </summary>
        public string[] FilePaths       = new string[0];
    }
}
