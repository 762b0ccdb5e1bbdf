namespace PreviewControls
{
    /// <summary>
    /// 画布点改变的事件传参
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.CanvasLoactionChangedEventArgs"/> instance containing the event data.</param>
    public delegate void CanvasLoactionChangedEventHandler(object sender, CanvasLoactionChangedEventArgs e);
}
