namespace PbCore
{
    /// <summary>
    /// The view mode of a list changed
    /// </summary>
    public delegate void ViewModeChangedEventHandler(ViewModeChangedEventArgs e);
}
