namespace PbCore
{
    /// <summary>
    ///  DataViewMode 列挙
    /// </summary>
    public enum DataViewMode : int
    {
        /// <summary>
        ///  Thumbnail View
        /// </summary>
        Thumbnail,

        /// <summary>
        ///  Detail View
        /// </summary>
        Detail,

        /// <summary>
        ///  By aspect: the templates without the category splitters (TemplateCategoryArea)
        /// </summary>
        ByAspect
    }
}
