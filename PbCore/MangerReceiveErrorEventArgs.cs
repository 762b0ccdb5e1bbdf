using System;

namespace PbCore
{
    /// <summary>
    /// A manager received an error
    /// </summary>
    public class MangerReceiveErrorEventArgs : EventArgs
    {
    }
}
