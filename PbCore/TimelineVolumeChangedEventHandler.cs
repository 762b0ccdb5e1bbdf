using System;

namespace PbCore
{
    /// <summary>
    /// The volume of the timeline preview changed
    /// </summary>
    public delegate void TimelineVolumeChangedEventHandler(object sender, EventArgs e);
}
