namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// How the preview window shows the movie
    /// </summary>
    public enum PreviewWindowState
    {
        /// <summary>
        /// In the window, with the menu and the controls
        /// </summary>
        Normal,

        /// <summary>
        /// Over the whole screen, the controls in the full-screen mask
        /// </summary>
        FullScreen
    }
}
