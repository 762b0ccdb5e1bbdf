namespace PbCore
{
    /// <summary>
    /// Keys of the thumbnail XPath templates of the Samurai content analysis (SamuraiXPathLoader)
    /// </summary>
    public enum SamuraiThumbParam : int
    {
        /// <summary>
        /// In and out point (frames)
        /// </summary>
        XMLNODE_CONFIG_LIST_FRAME,

        /// <summary>
        /// One frame index
        /// </summary>
        XMLNODE_CONFIG_LIST_FRAMEINDEX,

        /// <summary>
        /// In and out index
        /// </summary>
        XMLNODE_CONFIG_LIST_INDEX,

        /// <summary>
        /// Digest by percentage
        /// </summary>
        XMLNODE_CONFIG_LIST_MARKDIGEST_PERCENTAGE,

        /// <summary>
        /// Digest marks
        /// </summary>
        XMLNODE_CONFIG_LIST_MARKDIGEST,

        /// <summary>
        /// One point (time)
        /// </summary>
        XMLNODE_CONFIG_LIST_POINT,

        /// <summary>
        /// Step time of the list
        /// </summary>
        XPATH_LIST_STEPTIME,

        /// <summary>
        /// The whole list
        /// </summary>
        XPATH_LIST,

        /// <summary>
        /// Unknown key
        /// </summary>
        XPATH_ERROR
    }
}
