using System;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// UNSIGNED_RATIO of DWM_TIMING_INFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UNSIGNED_RATIO
    {
        /// <summary>
        /// uiNumerator
        /// </summary>
        public UInt32 uiNumerator;

        /// <summary>
        /// uiDenominator
        /// </summary>
        public UInt32 uiDenominator;
    }
}
