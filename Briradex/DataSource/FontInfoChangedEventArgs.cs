using System;

namespace Briradex.DataSource
{
    /// <summary>
    /// The arguments of the preview's font setting events (no file raises them or reads a member)
    /// </summary>
    public class FontInfoChangedEventArgs : EventArgs
    {
    }
}
