namespace PreviewControls
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public enum CanvasDataEnum
    {
        /// <summary>
        /// 赛门Face信息
        /// </summary>
        SamuraiFace = 0x00000010,

        /// <summary>
        /// 赛门sound信息
        /// </summary>
        SamuraiSound = 0x00000020,

        /// <summary>
        /// 未知类型
        /// </summary>
        UnKnown = 0x00000030
    }
}
