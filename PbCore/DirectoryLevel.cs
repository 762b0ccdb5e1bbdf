namespace PbCore
{
    /// <summary>
    ///  DirectoryLevel 列挙
    /// </summary>
    public enum DirectoryLevel : int
    {
        /// <summary>
        ///  カテゴリー
        /// </summary>
        First,
        /// <summary>
        ///  サブカテゴリー
        /// </summary>
        AfterFist
    }
}
