using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// Brings a window to the foreground and activates it.
    /// </summary>
    public static class ForegroundSetter
    {
        #region Win32

        /// <summary>
        /// Win32 ShowWindow command that restores a minimised window.
        /// </summary>
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion

        #region Methods

        /// <summary>
        /// Brings a WPF window to the foreground.
        /// </summary>
        /// <param name="window">The window</param>
        public static void ActiveForeWindow(Window window)
        {
            ActiveForeWindow(WindowHandleGetter.GetWindowHandle(window));
        }

        /// <summary>
        /// Brings the window of a handle to the foreground, restoring it first when it is minimised.
        /// </summary>
        /// <param name="hWnd">The window handle</param>
        public static void ActiveForeWindow(IntPtr hWnd)
        {
            // A zero handle does nothing.
            if (IntPtr.Zero == hWnd)
            {
                return;
            }

            // The window is restored first, because bringing a minimised window to the foreground
            // would leave it minimised.
            if (IsIconic(hWnd))
            {
                ShowWindow(hWnd, SW_RESTORE);
            }
            // Windows may refuse the change and only flash the taskbar button. The result is not
            // checked.
            SetForegroundWindow(hWnd);
        }

        #endregion
    }
}
