using System;
using System.Runtime.InteropServices;
using System.IO;

namespace CdDrive
{
  /// <summary>
  /// Drive checker execution class
  /// </summary>
  public sealed class CdDriveChecker
  {
    /// <summary>
    /// Drive type of drive checker
    /// </summary>
    private enum DriveType
    {
      Unknown = 0,
      NoRootDir = 1,
      Removable = 2,
      Fixed = 3,
      Remote = 4,
      CDROM = 5,
      RAMDisk = 6,
    }

    /// <summary>
    /// Disk structure of drive checker
    /// </summary>
    public enum ContentsType
    {
        NoExist,        //Abnormal condition such as disk non-existence, read failure
        NoCD,           //Content is not a CD 
        Exist           //disk content acquired
    }

        [DllImport("kernel32.dll", EntryPoint = "GetDriveType", CharSet = CharSet.Auto)]
        private static extern int GetDriveType([MarshalAs(UnmanagedType.LPTStr)] string nDrive);

    private CdDriveChecker()
    {
    }

    /// <summary>
    /// Get a list of CD drive letters
    /// </summary>
    /// <returns>CD drive letter list</returns>
    public static string[] GetCDDriveList()
    {
      // Drive roots are joined as "D:;E:;" and then split, so an empty result gives an empty
      // array, not one empty entry.
      string tmp_string = string.Empty;

      string[] list = System.Environment.GetLogicalDrives();

      for(int i = 0; i < list.Length; i++)
      {
      	if (GetDriveType(list[i]) == (int)DriveType.CDROM)
      	{
        	// Logical drives come as "D:\", and this keeps "D:".
        	string tmp_str = list[i].Substring(0, 2);   //delete last "\"
        	tmp_string = tmp_string + tmp_str + ";";
      	}
      }

      if (tmp_string != string.Empty)
      {
        string del_tmp_string = tmp_string.Substring(0, tmp_string.Length - 1);  //delete last ";"
        return del_tmp_string.Split(';');
      }
      else
      {
        return new string[0];
      }

    }

    /// <summary>
    /// Check CD drive letters
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool CheckCDDrivePath(string path)
    {
      // Accepts only a bare drive root on a CD drive; "D:\" qualifies, while "D:\DATA" fails the
      // comparison below.
      if (System.IO.Path.IsPathRooted(path) == false)       //Is root path ??
        return false;
      string before_space_rootpath = System.IO.Path.GetPathRoot(path);       //Get rest except for the rest after the space
      string root_path = System.IO.Path.GetFullPath(before_space_rootpath);  //Root path recognition

      if (root_path != System.IO.Path.GetFullPath(path))    //Compare with passed path
      {
        return false;
      }
      if (GetDriveType(root_path) != (int)DriveType.CDROM)      //Is CD drive ??
        return false;

      return true;
    }

    /// <summary>
    /// Get disk state
    /// </summary>
    /// <param name="drive">Drive path</param>
    /// <returns>Return content</returns>
    public static ContentsType GetContentsType(string drive)
    {
      // A path that is not a CD root is reported as NoCD; a CD root whose directory cannot be
      // opened, such as an empty tray, is NoExist.
      if (!CheckCDDrivePath(drive))          //Is CD drive ??
          return ContentsType.NoCD;

      string full_path = System.IO.Path.GetFullPath(drive);
      if (!Directory.Exists(full_path))
        return ContentsType.NoExist;

      return ContentsType.Exist;
    }
  }
}
