namespace PbCore
{
    /// <summary>
    /// Kind of an item of the storyboard
    /// </summary>
    public enum SourceType : int
    {
        /// <summary>
        /// A title of the template
        /// </summary>
        Title,

        /// <summary>
        /// A clip of a material
        /// </summary>
        Video
    }
}
