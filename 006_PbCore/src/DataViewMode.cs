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
        Detail
    }
}
