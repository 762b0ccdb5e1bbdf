namespace PbCore
{
    /// <summary>
    /// Kind of a scene found by the Samurai content analysis
    /// </summary>
    public enum SamuraiDataItemType : int
    {
        /// <summary>
        /// Not known
        /// </summary>
        UnKnown = 0,

        /// <summary>
        /// A smiling face
        /// </summary>
        Smile
    }
}
