namespace PreviewControls
{
    /// <summary>
    /// 画布数据接口
    /// </summary>
    public interface ICanvasData
    {

        /// <summary>
        /// 起始位置
        /// </summary>
        /// <value>The start point.</value>
        double StartPoint { get; set; }

        /// <summary>
        /// 持续时间
        /// </summary>
        /// <value>The duration.</value>
        double Duration { get; set; }

        /// <summary>
        /// 数据类型
        /// </summary>
        /// <value>The data enum.</value>
        CanvasDataEnum DataEnum { get;}
    }
}
