namespace PreviewControls
{
    /// <summary>
    /// 鼠标事件，更新，删除，插入
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.ThumbnailMouseEventArgs"/> instance containing the event data.</param>
    public delegate void ThumbnailMouseEventHandler(object sender, ThumbnailMouseEventArgs e);
}
