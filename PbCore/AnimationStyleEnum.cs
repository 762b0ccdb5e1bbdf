namespace PbCore
{
    /// <summary>
    /// How a video item is drawn in the material tray
    /// </summary>
    public enum AnimationStyleEnum : int
    {
        /// <summary>
        /// A video that is not extended
        /// </summary>
        AnimationNormal = 0,

        /// <summary>
        /// Drawn with its body shown (BodayToVisibility)
        /// </summary>
        FLASH,

        /// <summary>
        /// An extended part
        /// </summary>
        Tail,

        /// <summary>
        /// An extended part drawn with its tail mark (TailToVisibility)
        /// </summary>
        TailOnEffect
    }
}
