using System.Windows;

namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Quality of a timeline preview</summary>
    public interface IPreviewQuality
    {
        /// <summary>The quality level (PbCore.TimelinePreviewQuality)</summary>
        int EnumPreviewQuality { get; set; }

        /// <summary>Size the frames are decoded to</summary>
        Size PreviewQualityData { get; set; }

        /// <summary>True when the preview plays in 3D</summary>
        bool Is3DMode { get; set; }
    }
}
