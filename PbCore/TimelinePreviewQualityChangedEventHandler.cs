namespace PbCore
{
    /// <summary>
    /// The timeline preview quality changes or changed
    /// </summary>
    public delegate void TimelinePreviewQualityChangedEventHandler(TimelinePreviewQualityChangedEventArgs e);
}
