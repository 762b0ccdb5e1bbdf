namespace Qualeno.DataSource.PreviewData
{
    /// <summary>A preview of a file or of the timeline: its command channel, its events and its windows</summary>
    public interface IPreviewOperator
    {
        /// <summary>Commands to the preview</summary>
        PreviewCommand Operate { get; }

        /// <summary>Events of the preview</summary>
        PreviewHandler PlayHandler { get; }

        /// <summary>Window of the main preview</summary>
        PreviewWindow Window { get; }

        /// <summary>Window of the timeline dialog</summary>
        PreviewWindow Window1 { get; }

        /// <summary>Window of the title dialog</summary>
        PreviewWindow Window2 { get; }

        /// <summary>Window whose size follows the preview size setting</summary>
        PreviewWindow ViewWindow { get; }

        /// <summary>Quality of a timeline preview</summary>
        IPreviewQuality PreviewQuality { get; set; }
    }
}
