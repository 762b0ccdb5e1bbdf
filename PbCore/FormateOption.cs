using System;

namespace PbCore
{
    /// <summary>
    /// Each member includes every lower member's bits, so ThumbPoint is 0x11 and
    /// ThumbInPoint_OutPoint is 0x1111111. ThumbAll is 0, and any value passes HasFlag(ThumbAll).
    /// </summary>
    [Flags]
    /// <summary>
    /// 　FormateOption列挙
    /// </summary>
    public enum FormateOption : int
    {
        /// <summary>
        /// サムネイル：インポイント/アウトポイント
        /// </summary>
        ThumbInPoint_OutPoint = 0x1000000 | ThumbIndex,
        /// <summary>
        /// サムネイル：インポイント
        /// </summary>
        ThumbIndex = 0x100000 | ThumbInIndex_OutIndex,
        /// <summary>
        /// サムネイル:インデックス
        /// </summary>
        ThumbInIndex_OutIndex = 0x10000 | ThumbMarkDigest,
        /// <summary>
        /// サムネイル:digestinfo
        /// </summary>
        ThumbMarkDigest = 0x1000 | ThumbMarkCount,
        /// <summary>
        /// サムネイル:Markcount
        /// </summary>
        ThumbMarkCount = 0x100 | ThumbPoint,
        /// <summary>
        /// サムネイル
        /// </summary>
        ThumbPoint = 0x10 | ThumbStepTime,
        /// <summary>
        /// サムネイル
        /// </summary> 
        ThumbStepTime = 0x1,
        /// <summary>
        /// サムネイル:全部
        /// </summary>
        ThumbAll = 0,
    }
}
