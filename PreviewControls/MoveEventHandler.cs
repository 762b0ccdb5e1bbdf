namespace PreviewControls
{
    /// <summary>
    /// 移动事件委托
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="PreviewControls.MoveEventArgs"/> instance containing the event data.</param>
    public delegate void MoveEventHandler(object sender, MoveEventArgs e);
}
