namespace Qualeno.DataSource.ProjectData
{
    /// <summary>
    /// A part of a material (ISource.ActiveRange, TotalRangeList) or of the timeline (ISource.TimelineRange),
    /// in frames and in milliseconds.
    /// </summary>
    public interface IRange
    {
        /// <summary>First frame</summary>
        ulong FrameBegin { get; set; }

        /// <summary>Number of frames</summary>
        ulong FrameDuration { get; set; }

        /// <summary>Start in milliseconds</summary>
        ulong TimeBegin { get; set; }

        /// <summary>Length in milliseconds</summary>
        ulong TimeDuration { get; set; }

        /// <summary>True when only the range was changed, not the clip it belongs to</summary>
        bool OnlyModifyRange { get; set; }
    }
}
