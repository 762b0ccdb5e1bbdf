namespace PbCore
{
    /// <summary>
    /// The preview size changed
    /// </summary>
    public delegate void PreviewSizeOptionChangedEventHandler(PreviewSizeOptionChangedEventArgs e);
}
