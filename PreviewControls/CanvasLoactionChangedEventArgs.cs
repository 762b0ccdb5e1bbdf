using System;

namespace PreviewControls
{
    /// <summary>
    /// Event data of the moved point of a canvas (no member is read)
    /// </summary>
    public class CanvasLoactionChangedEventArgs : EventArgs
    {
    }
}
