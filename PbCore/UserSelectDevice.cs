namespace PbCore
{
    /// <summary>
    /// The 3D display the user chose (stored as PBEnvironment.Selected3DDevice)
    /// </summary>
    public enum UserSelectDevice : int
    {
        /// <summary>
        /// None chosen
        /// </summary>
        None = 0,

        /// <summary>
        /// The 3D panel of the PC
        /// </summary>
        PELVOVAN_3D_PANEL = 1,

        /// <summary>
        /// Same as PELVOVAN_3D_PANEL
        /// </summary>
        TMPR = PELVOVAN_3D_PANEL,

        /// <summary>
        /// NVIDIA 3D Vision, HDMI and the like
        /// </summary>
        NVIDIA_3D_VISION_ETC = 2,

        /// <summary>
        /// Same as NVIDIA_3D_VISION_ETC
        /// </summary>
        NVIDIA = NVIDIA_3D_VISION_ETC,

        /// <summary>
        /// Any other display
        /// </summary>
        Other = 3
    }
}
