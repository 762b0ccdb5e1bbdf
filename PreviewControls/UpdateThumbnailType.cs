namespace PreviewControls
{
    /// <summary>
    /// Thumbnail鼠标更新类型
    /// </summary>
    public enum UpdateThumbnailType
    {
        /// <summary>
        ///　不更新
        /// </summary>
        None,

        /// <summary>
        /// 插入
        /// </summary>
        Insert,

        /// <summary>
        /// 删除
        /// </summary>
        Delete
    }
}
