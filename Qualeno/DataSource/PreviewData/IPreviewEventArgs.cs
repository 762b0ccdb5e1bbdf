namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Where a preview stands</summary>
    public interface IPreviewEventArgs
    {
        /// <summary>Frame shown</summary>
        double CurrentFrameIndex { get; }

        /// <summary>Number of frames</summary>
        double PreviewFrames { get; }

        /// <summary>Length in milliseconds</summary>
        double TotalTimelength { get; }
    }
}
