namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// Size of the timeline seek bar
    /// </summary>
    public enum SeekBarStyle
    {
        /// <summary>
        /// Under the preview in the window
        /// </summary>
        Normal,

        /// <summary>
        /// In the control bar of the full screen
        /// </summary>
        FullScreen
    }
}
