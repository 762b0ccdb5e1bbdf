using System;

namespace PbCore
{
    /// <summary>
    /// A work thread ran all its task commands
    /// </summary>
    public delegate void WorkingFinishedEventHandler(object sender, EventArgs e);
}
