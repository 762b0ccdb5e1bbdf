namespace PreviewControls
{
    /// <summary>
    /// 静音事件委托
    /// </summary>
    public delegate void PreviewMutedEventHandler(object sender, PreviewMutedEventArgs e);
}
