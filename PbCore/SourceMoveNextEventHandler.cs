namespace PbCore
{
    /// <summary>
    /// The storyboard moved to the next clip
    /// </summary>
    public delegate void SourceMoveNextEventHandler(SourceMoveEventArgs e);
}
