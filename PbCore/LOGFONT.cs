using System;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// LOGFONT
    /// </summary>
    public struct LOGFONT
    {
        /// <summary>
        /// lfHeight
        /// </summary>
        public Int32 lfHeight;
        /// <summary>
        /// lfWidth
        /// </summary>
        public Int32 lfWidth;
        /// <summary>
        /// lfEscapement
        /// </summary>
        public Int32 lfEscapement;
        /// <summary>
        /// lfOrientation
        /// </summary>
        public Int32 lfOrientation;
        /// <summary>
        /// lfWeight
        /// </summary>
        public Int32 lfWeight;
        /// <summary>
        /// lfItalic
        /// </summary>
        public Byte lfItalic;
        /// <summary>
        /// lfUnderline
        /// </summary>
        public Byte lfUnderline;
        /// <summary>
        /// lfStrikeOut
        /// </summary>
        public Byte lfStrikeOut;
        /// <summary>
        /// lfCharSet
        /// </summary>
        public Byte lfCharSet;
        /// <summary>
        /// lfOutPrecision
        /// </summary>
        public Byte lfOutPrecision;
        /// <summary>
        /// lfClipPrecision
        /// </summary>
        public Byte lfClipPrecision;
        /// <summary>
        /// lfQuality
        /// </summary>
        public Byte lfQuality;
        /// <summary>
        /// lfPitchAndFamily
        /// </summary>
        public Byte lfPitchAndFamily;

        /// <summary>
        /// lfFaceName
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] lfFaceName;
    }
}
