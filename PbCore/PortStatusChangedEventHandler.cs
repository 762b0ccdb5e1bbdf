namespace PbCore
{
    /// <summary>
    /// A watched removable drive was connected or disconnected
    /// </summary>
    public delegate void PortStatusChangedEventHandler(object sender, PortStatusChangedEventArgs e);
}
