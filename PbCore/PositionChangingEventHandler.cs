namespace PbCore
{
    /// <summary>
    /// A registered window is about to move (the handler may force the position or cancel)
    /// </summary>
    internal delegate void PositionChangingEventHandler(object sender, PositionChangingEventArgs e);
}
