using System;

namespace PbCore
{
    /// <summary>
    /// A task command starts its work
    /// </summary>
    public class TaskWorkBeginEventArgs : EventArgs
    {
    }
}
