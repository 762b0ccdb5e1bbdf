namespace PreviewControls
{
    /// <summary>
    /// 游标时间轴吸附优先级
    /// </summary>
    public enum SnapType
    {
        /// <summary>
        /// 无吸附
        /// </summary>
        None,

        /// <summary>
        /// 向左吸附
        /// </summary>
        LeftSnap,

        /// <summary>
        /// 向右吸附
        /// </summary>
        RightSnap,

        /// <summary>
        /// 向上吸附
        /// </summary>
        UpSnap,

        /// <summary>
        /// 向下吸附
        /// </summary>
        DownSnap,

        /// <summary>
        /// 向左上方吸附
        /// </summary>
        LeftUpSnap,

        /// <summary>
        /// 向左下方吸附
        /// </summary>
        LeftDownSnap,

        /// <summary>
        /// 向右上方吸附
        /// </summary>
        RightUpSnap,

        /// <summary>
        /// 向右下方吸附
        /// </summary>
        RightDownSnap
    }
}
