namespace PreviewControls
{
    /// <summary>
    /// 获得焦点的按钮选项
    /// </summary>
    public enum ButtonFocusedOption
    {

        /// <summary>
        /// 播放暂停
        /// </summary>
        PlayPause,

        /// <summary>
        /// 快进
        /// </summary>
        Forward,

        /// <summary>
        /// 快退
        /// </summary>
        Backward,

        /// <summary>
        /// 静音
        /// </summary>
        Mute
    }
}
