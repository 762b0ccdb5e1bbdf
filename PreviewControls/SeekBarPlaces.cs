namespace PreviewControls
{
    /// <summary>
    /// 位置枚举
    /// </summary>
    public enum SeekBarPlaces
    {
        /// <summary>
        /// None = 空白
        /// </summary>
        None,

        /// <summary>
        /// 图像In点标记
        /// </summary>
        InPlace,

        /// <summary>
        /// 中心位置
        /// </summary>
        CenterPlace,

        /// <summary>
        /// 图像Out点标记
        /// </summary>
        OutPlace
    }
}
