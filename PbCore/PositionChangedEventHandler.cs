using System;

namespace PbCore
{
    /// <summary>
    /// A registered window has moved
    /// </summary>
    internal delegate void PositionChangedEventHandler(object sender, EventArgs e);
}
