using System;

namespace PbCore
{
    /// <summary>
    /// ITimelinePreviewRate
    /// </summary>
    /// 
    public interface ITimelinePreviewRate
    {
        /// <summary>
        /// Rate
        /// </summary>
        Int32 Rate
        {
            get;
        }

        /// <summary>
        /// 初期化できるかどうか
        /// </summary>
        Boolean IsInitRate
        {
            get;
            set;
        }

        /// <summary>
        /// NextRate
        /// </summary>
        ITimelinePreviewRate NextRate
        {
            // Following NextRate has no built-in end. A chain that loops back to an earlier rate
            // never terminates.
            get;
            set;
        }
    }
}
