using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PbCore
{
    /// <summary>
    /// Win32 functions (user32, kernel32, dwmapi, shell32) used by the program
    /// </summary>
    public static class APIs
    {
        #region Constants and types

        /// <summary>
        /// System menu command: close
        /// </summary>
        public const UInt32 SC_CLOSE = 0xF060;

        /// <summary>
        /// FormatMessage: the message comes from the system table
        /// </summary>
        public const UInt32 FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        /// <summary>
        /// Win32 BOOL values
        /// </summary>
        public enum BOOL : int
        {
            /// <summary>
            /// Only FALSE is named; any nonzero value means true.
            /// </summary>
            FALSE = 0
        }

        /// <summary>
        /// EnableMenuItem flags
        /// </summary>
        [Flags]
        public enum MF_FLAG : uint
        {
            /// <summary>
            /// MF_BYCOMMAND and MF_ENABLED are both zero: they are the defaults, so combining them
            /// with other flags changes nothing, and only MF_GRAYED sets a bit.
            /// </summary>
            MF_BYCOMMAND = 0x00000000,
            MF_ENABLED = 0x00000000,
            MF_GRAYED = 0x00000001
        }

        /// <summary>
        /// ShowWindow commands
        /// </summary>
        public enum ShowWindowCommands : int
        {
            SW_SHOW = 5
        }

        /// <summary>
        /// EnumThreadWindows callback: return false to stop the enumeration
        /// </summary>
        public delegate bool ThreadWindowsCallBack(IntPtr hwnd, IntPtr lParam);

        #endregion

        #region user32

        /// <summary>
        /// A null class or window name matches any window; IntPtr.Zero comes back when none is
        /// found.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The bool result is marshalled as the four-byte Win32 BOOL.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hWnd);

        /// <summary>
        /// With bRevert 0 the handle is to the window's own copy of the system menu, which can be
        /// changed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int EnableMenuItem(IntPtr hMenu, UInt32 uIDEnableItem, UInt32 uEnable);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnableWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bEnable);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        /// <summary>
        /// The value is an int, so only 32 bits of the window data pass either way.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out Rectangle lpRect);

        [DllImport("user32.dll")]
        public static extern UInt32 GetWindowThreadProcessId(IntPtr hWnd, out UInt32 lpdwProcessId);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumThreadWindows(int dwThreadId, ThreadWindowsCallBack lpfn, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetCursor();

        [DllImport("user32.dll")]
        public static extern IntPtr SetCursor(IntPtr hCursor);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadCursor(IntPtr hInstance, IntPtr lpCursorName);

        /// <summary>
        /// Loads a system cursor (hInstance IntPtr.Zero)
        /// </summary>
        public static IntPtr LoadCursor(IntPtr hInstance, IDC cursor)
        {
            // The cursor id goes in as an integer resource id in the pointer, not as a string
            // name.
            return LoadCursor(hInstance, new IntPtr((int)cursor));
        }

        #endregion

        #region dwmapi

        [DllImport("dwmapi.dll")]
        public static extern int DwmGetCompositionTimingInfo(IntPtr hwnd, ref DwmTimingInfo pTimingInfo);

        #endregion

        #region shell32

        /// <summary>
        /// SetLastError lets GetLastError below report ShellExecute's failure; a return above 32
        /// means success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        #endregion

        #region kernel32

        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int FormatMessage(UInt32 dwFlags, IntPtr lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

        /// <summary>
        /// Writes the text of a system message into lpBuffer, nSize characters at most (arguments: 0, no inserts)
        /// </summary>
        public static int FormatMessage(UInt32 dwFlags, IntPtr lpSource, UInt32 dwMessageId, UInt32 dwLanguageId, StringBuilder lpBuffer, int nSize, int arguments)
        {
            // the marshaller passes a buffer of the builder's capacity
            lpBuffer.EnsureCapacity(nSize);
            // The int argument becomes a pointer; 0 passes a null pointer, meaning no inserts.
            return FormatMessage(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, new IntPtr(arguments));
        }

        /// <summary>
        /// Error code of the last function declared here with SetLastError (kernel32 GetLastError as the runtime keeps it)
        /// </summary>
        public static UInt32 GetLastError()
        {
            // Meaningful only right after a call declared with SetLastError, such as ShellExecute;
            // other calls here do not update it.
            return (UInt32)Marshal.GetLastWin32Error();
        }

        #endregion
    }
}
