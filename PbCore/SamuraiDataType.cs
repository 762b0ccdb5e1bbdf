namespace PbCore
{
    /// <summary>
    /// What a Samurai query asks the content analysis about
    /// </summary>
    public enum SamuraiDataType : int
    {
        /// <summary>
        /// Scenes with one or two people
        /// </summary>
        SinglePeople = 0,

        /// <summary>
        /// Scenes with many people
        /// </summary>
        ManyPeople,

        /// <summary>
        /// Smiling faces
        /// </summary>
        Smile,

        /// <summary>
        /// Talking voices
        /// </summary>
        Talking,

        /// <summary>
        /// Laughter
        /// </summary>
        Laughing,

        /// <summary>
        /// Shake and blur of a picture (bad shot)
        /// </summary>
        FailureExtent,

        /// <summary>
        /// Marked (thumbnail) points of a movie
        /// </summary>
        Thumbnail,

        /// <summary>
        /// The chorus of a song
        /// </summary>
        Melody_Sabi
    }
}
