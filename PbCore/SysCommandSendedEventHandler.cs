using System;

namespace PbCore
{
    /// <summary>
    /// An ISysCommandReceiver sent its system command
    /// </summary>
    public delegate void SysCommandSendedEventHandler(object sender, EventArgs e);
}
