using System;

namespace PreviewControls
{
    /// <summary>
    /// Event data of a move (no member is read)
    /// </summary>
    public class MoveEventArgs : EventArgs
    {
    }
}
