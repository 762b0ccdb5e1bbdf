namespace PbCore
{
    /// <summary>
    /// MaterialSortMode 列挙
    /// </summary>
    public enum MaterialSortMode : int
    {
        /// <summary>
        /// 昇順
        /// </summary>
        Ascending,
        /// <summary>
        /// 降順
        /// </summary>
        Descending
    }
}
