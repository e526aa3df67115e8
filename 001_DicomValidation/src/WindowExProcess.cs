/*
 * Win32 helpers that let a second launch hand over to the copy already running. GetRunProcess
 * finds another process started from the same executable. ActiveWindow restores that process's
 * main window and brings it to the foreground. SendMessageText copies a string into a
 * COPYDATASTRUCT block and sends it with WM_COPYDATA, then releases the native memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// プロセスを操作する
/// </summary>
public static class WindowExProcess
{
    /// <summary>
    /// ShowWindowAsync
    /// </summary>
    [DllImport("User32.dll")]
    public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

    /// <summary>
    /// GetForegroundWindow
    /// </summary>
    [DllImport("User32.dll")]
    public static extern IntPtr GetForegroundWindow();

    /// <summary>
    /// SetForegroundWindow
    /// </summary>
    [DllImport("User32.dll")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    /// <summary>WINDOW標準の表示 </summary>
    public const int WS_SHOWNORMAL = 1;
    /// <summary>
    /// Standard Win32 values for SetWindowPos's hWndInsertAfter argument.
    /// </summary>
    public const int HWND_TOP = 0;
    public const int HWND_BOTTOM = 1;
    public const int HWND_TOPMOST = -1;
    public const int HWND_NOTOPMOST = -2;

    /// <summary>
    /// Flag bits for SetWindowPos's uFlags; combine them with a bitwise OR.
    /// </summary>
    public const uint SWP_NOSIZE = 0x1;
    public const uint SWP_NOMOVE = 0x2;
    public const uint SWP_NOZORDER = 0x4;
    public const uint SWP_NOSENDCHANGING = 0x400;

    /// <summary>
    /// WM_COPYDATA
    /// </summary>
    public const uint WM_COPYDATA = 0x4A;

    [DllImport("user32.dll")]
    public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    [DllImport("user32.dll")]
    public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);


    /// <summary>
    /// FindWindow
    /// </summary>
    [DllImport("user32.dll")]
    public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    /// <summary>
    /// SendMessage
    /// </summary>
    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);



    /// <summary>
    /// 既にアプリケーションが動いているかチェックする
    /// </summary>
    /// <returns></returns>
    public static Process GetRunProcess()
    {
        Process proc = Process.GetCurrentProcess();
        Process[] procs = Process.GetProcessesByName(proc.ProcessName);
        //自分自身のプロセスを取得し、プロセス名が同じでプロセスIDが違うプロセスを返す.
        foreach (Process p in procs)
        {
            // A match needs the same process name, a different id and an exact string match of the
            // executable path. The '/' in Location is converted to '\' so it can be compared with
            // MainModule.FileName.
            if (p.Id != proc.Id && System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == p.MainModule.FileName)
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// 既にアプリケーションが動いていたら、そのアプリを上位表示する
    /// </summary>
    public static void ActiveWindow(Process proc)
    {
        //ウィンドウを通常表示に
        ShowWindowAsync(proc.MainWindowHandle, WS_SHOWNORMAL);
        //ウィンドウをアクティブに
        SetForegroundWindow(proc.MainWindowHandle);
    }

    /// <summary>
    /// 同一アプリケーション間のメッセージのやりとりを行うメソッド
    /// </summary>
    /// <param name="hWnd"></param>
    /// <param name="text"></param>
    public static void SendMessageText(IntPtr hWnd, string text)
    {
        COPYDATASTRUCT data;
        data.dwData = IntPtr.Zero;
        // Byte count of the UTF-16 text including its terminating null; "abc" gives (3 + 1) * 2 =
        // 8.
        data.cbData = (uint)((text.Length + 1) * 2);
        data.lpData = text;

        //構造体からポインタを生成する.
        IntPtr lpData = Marshal.AllocHGlobal(Marshal.SizeOf(data));
        // fDeleteOld is false because the block is freshly allocated. StructureToPtr makes a
        // native copy of lpData, which DestroyStructure releases before FreeHGlobal frees the
        // block.
        Marshal.StructureToPtr(data, lpData, false);

        //文字列をＷＭ＿ＣＯＰＹＤＡＴＡでＳＥＮＤＭＥＳＳＡＧＥする.
        WindowExProcess.SendMessage(hWnd, WM_COPYDATA, Process.GetCurrentProcess().MainWindowHandle, lpData);
        // SendMessage does not return until the receiving window has handled the message, so the
        // text and the block can be freed straight after.
        Marshal.DestroyStructure(lpData, typeof(COPYDATASTRUCT));
        Marshal.FreeHGlobal(lpData);
    }

    /// <summary>
    /// MessageCopyData用
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public uint cbData;
        /// <summary>
        /// Because of CharSet.Unicode, this string is marshalled as a pointer to a native UTF-16
        /// copy, which is what the receiver reads cbData bytes from.
        /// </summary>
        public string lpData;
    }


}
