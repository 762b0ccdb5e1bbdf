namespace PbCore
{
    /// <summary>
    /// How a 2D movie is previewed (stored as PBEnvironment.Preview2DMethod)
    /// </summary>
    public enum Preview2DMethodEnum : int
    {
        /// <summary>
        /// Not read from the settings yet
        /// </summary>
        None = 0,

        /// <summary>
        /// In the preview window
        /// </summary>
        WindowPreview = 1,

        /// <summary>
        /// Full screen
        /// </summary>
        FullScreenPreview = 2,

        /// <summary>
        /// Window preview through the enhanced video renderer (shop mode)
        /// </summary>
        EVR = 3
    }
}
