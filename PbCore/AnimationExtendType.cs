namespace PbCore
{
    /// <summary>
    /// Place of a video item in the material tray: the video itself, or one of the parts it is extended into
    /// </summary>
    public enum AnimationExtendType : int
    {
        /// <summary>
        /// The video itself (extended or not)
        /// </summary>
        None = 0,

        /// <summary>
        /// Same as None
        /// </summary>
        Normal = None,

        /// <summary>
        /// Same as None: the head of its extended parts
        /// </summary>
        Head = None,

        /// <summary>
        /// Same as None
        /// </summary>
        OriginalAnimation = None,

        /// <summary>
        /// A part that extending the video added after it
        /// </summary>
        Tail = 1
    }
}
