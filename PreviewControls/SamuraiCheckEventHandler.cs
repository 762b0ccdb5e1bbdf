namespace PreviewControls
{
    /// <summary>
    /// Samurai Check 事件委托
    /// </summary>
    public delegate void SamuraiCheckEventHandler(object sender, SamuraiCheckEventArgs e);

    /// <summary>
    /// SamuraiCheck动作枚举
    /// </summary>
    public enum SamuraiCheckAction
    {
        /// <summary>
        /// 检测
        /// </summary>
        Check,
        /// <summary>
        /// 取消检测
        /// </summary>
        Uncheck
    }

    /// <summary>
    /// SamuraiCheck数据类型
    /// </summary>
    public enum SamuraiCheckData
    {
        /// <summary>
        /// 视频
        /// </summary>
        Face = 0x00001000,
        /// <summary>
        /// 音频
        /// </summary>
        Sound = 0x00002000
    }
}
