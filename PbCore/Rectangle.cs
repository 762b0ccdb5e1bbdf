using System;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// Win32 RECT (GetWindowRect)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rectangle
    {
        /// <summary>
        /// Left
        /// </summary>
        public Int32 Left;

        /// <summary>
        /// Top
        /// </summary>
        public Int32 Top;

        /// <summary>
        /// Right
        /// </summary>
        public Int32 Right;

        /// <summary>
        /// Bottom
        /// </summary>
        public Int32 Bottom;
    }
}
