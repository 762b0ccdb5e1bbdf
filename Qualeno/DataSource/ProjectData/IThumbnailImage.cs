using System;
using System.Windows.Media;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A picture of a material, held strongly or through a weak reference</summary>
    public interface IThumbnailImage
    {
        /// <summary>True when the picture is held through WeakImage</summary>
        bool IsWeakImage { get; }

        /// <summary>The picture, when held strongly</summary>
        ImageSource StrongImage { get; set; }

        /// <summary>The picture, when held weakly</summary>
        WeakReference WeakImage { get; }
    }
}
