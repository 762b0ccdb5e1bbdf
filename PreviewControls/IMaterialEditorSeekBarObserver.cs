namespace PreviewControls
{
    /// <summary>
    /// 素材更新后的委托接口
    /// </summary>
    public interface IMaterialEditorSeekBarObserver
    {
        /// <summary>
        /// 编辑中的滑块位置改变后
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PreviewControls.CanvasLoactionChangedEventArgs"/> instance containing the event data.</param>
        void OnEdittingThumbLocationChanged(object sender, CanvasLoactionChangedEventArgs e);
    }
}
