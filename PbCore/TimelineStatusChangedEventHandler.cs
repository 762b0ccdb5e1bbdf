namespace PbCore
{
    /// <summary>
    /// The play status of the timeline preview changed
    /// </summary>
    public delegate void TimelineStatusChangedEventHandler(object sender, TimelineStatusChangedEventArgs e);
}
