namespace PbCore
{
    /// <summary>
    /// The storyboard moved to the previous clip
    /// </summary>
    public delegate void SourceMovePrevEventHandler(SourceMoveEventArgs e);
}
