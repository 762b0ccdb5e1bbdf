namespace PbCore
{
    /// <summary>
    /// How a 3D movie is previewed (stored as PBEnvironment.Preview3DMethod)
    /// </summary>
    public enum Preview3DMethodEnum : int
    {
        /// <summary>
        /// Not read from the settings yet
        /// </summary>
        None = 0,

        /// <summary>
        /// As a 2D movie
        /// </summary>
        Preview2D = 1,

        /// <summary>
        /// In 3D, full screen
        /// </summary>
        Preview3DFullScreen = 2
    }
}
