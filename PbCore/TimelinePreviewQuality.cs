namespace PbCore
{
    /// <summary>
    /// Decode quality of the timeline preview (stored as PBEnvironment.PreviewQuality; 3, the default, is chosen from the GPU)
    /// </summary>
    public enum TimelinePreviewQuality : int
    {
        /// <summary>
        /// 640x360 (4:3: 480x360)
        /// </summary>
        LowLoad = 0,

        /// <summary>
        /// Same as LowLoad (menu name)
        /// </summary>
        Standard = LowLoad,

        /// <summary>
        /// Same as LowLoad (menu name)
        /// </summary>
        Std = LowLoad,

        /// <summary>
        /// 960x540 (4:3: 720x540)
        /// </summary>
        HighQuality = 1,

        /// <summary>
        /// Same as HighQuality (menu name)
        /// </summary>
        High = HighQuality,

        /// <summary>
        /// 1280x720 (4:3: 960x720)
        /// </summary>
        ExtraHighQuality = 2,

        /// <summary>
        /// Same as ExtraHighQuality (menu name)
        /// </summary>
        ExtraHigh = ExtraHighQuality,

        /// <summary>
        /// Same as ExtraHighQuality (menu name)
        /// </summary>
        ExHigh = ExtraHighQuality,

        /// <summary>
        /// The quality the engine recommends for the video decoder
        /// </summary>
        GPUCLBCHECKQuality = 3
    }
}
