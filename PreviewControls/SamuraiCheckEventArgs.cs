using System;

namespace PreviewControls
{
    /// <summary>
    /// Event data of a Samurai check (no member is read)
    /// </summary>
    public class SamuraiCheckEventArgs : EventArgs
    {
    }
}
