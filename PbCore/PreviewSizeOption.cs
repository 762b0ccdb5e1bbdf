namespace PbCore
{
    /// <summary>
    /// Size of the movie in the preview window (stored as PBEnvironment.PreviewSize: 0 or 1)
    /// </summary>
    public enum PreviewSizeOption : int
    {
        /// <summary>
        /// Not read from the settings yet
        /// </summary>
        UnKnown = -1,

        /// <summary>
        /// 1:1, the movie's own pixels
        /// </summary>
        HundredPercent = 0,

        /// <summary>
        /// Same as HundredPercent (menu name)
        /// </summary>
        ActualPixels = HundredPercent,

        /// <summary>
        /// Fitted to the preview window
        /// </summary>
        FitToWindow = 1,

        /// <summary>
        /// Same as FitToWindow (menu name)
        /// </summary>
        FixWindow = FitToWindow
    }
}
