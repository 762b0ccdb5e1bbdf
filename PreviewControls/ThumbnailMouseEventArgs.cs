using System;

namespace PreviewControls
{
    /// <summary>
    /// Event data of a mouse action on a thumbnail (no member is read)
    /// </summary>
    public class ThumbnailMouseEventArgs : EventArgs
    {
    }
}
