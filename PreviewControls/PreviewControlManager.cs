namespace PreviewControls
{
    /// <summary>
    /// 预览控件的创建 (makes the preview controls)
    /// </summary>
    public static class PreviewControlManager
    {
        /// <summary>
        /// The scene adjust editor of PbSourceMgr's current clip, whose part of the movie starts at the frame and time
        /// </summary>
        /// <param name="frameBegin">First frame of the clip's part of the movie</param>
        /// <param name="timeBegin">Its time, in milliseconds</param>
        /// <param name="param">Not read</param>
        public static MaterialEditor CreateMaterialEditor(ulong frameBegin, ulong timeBegin, object param)
        {
            // The constructor reads PbSourceMgr's current source, so it must be set before this
            // call. Each call creates a new window.
            return new MaterialEditor(frameBegin, timeBegin);
        }
    }
}
