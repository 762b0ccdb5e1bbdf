using System;

namespace PbCore
{
    /// <summary>
    /// Each finer step includes the coarser bits: FiveMinute 0x1, OneMinute 0x11, TenSecond 0x111,
    /// OneSecond 0x11111. None is 0.
    /// </summary>
    [Flags]
    public enum GetMarkListLogEnum : int
    {
        /// <summary>
        /// 1秒
        /// </summary>
        OneSecond = 0x10000 | FiveSecond,
        /// <summary>
        /// 5秒
        /// </summary>
        FiveSecond = 0x1000 | TenSecond,
        /// <summary>
        /// 10秒
        /// </summary>
        TenSecond = 0x100 | OneMinute,
        /// <summary>
        /// 1分
        /// </summary>
        OneMinute = 0x10 | FiveMinute,
        /// <summary>
        /// 5分
        /// </summary>
        FiveMinute = 0x1,
        /// <summary>
        /// None
        /// </summary>
        None = 0
    }
}
