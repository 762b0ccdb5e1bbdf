using System;
using System.Windows;
using System.Windows.Interop;

namespace PbCore
{
    /// <summary>
    /// Gives the Win32 handle of a WPF window.
    /// </summary>
    public static class WindowHandleGetter
    {
        /// <summary>
        /// The window's handle (IntPtr.Zero before the window has one).
        /// </summary>
        /// <param name="window">The window</param>
        /// <returns>The handle</returns>
        public static IntPtr GetWindowHandle(Window window)
        {
            // A null window gives IntPtr.Zero like a window without a handle.
            if (null == window)
            {
                return IntPtr.Zero;
            }

            // Handle only reads the existing handle; it is IntPtr.Zero until SourceInitialized.
            return new WindowInteropHelper(window).Handle;
        }
    }
}
