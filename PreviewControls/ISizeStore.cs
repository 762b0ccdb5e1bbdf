using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 存储大小设置的接口
    /// </summary>
    public interface ISizeStore
    {
        /// <summary>
        /// 素材的大小
        /// </summary>
        /// <value>The size of the material actual.</value>
        Size MaterialActualSize { get; set; }

        /// <summary>
        /// 图像空间的大小
        /// </summary>
        /// <value>The size of the image arrange.</value>
        Size ImageArrangeSize { get; set; }

        /// <summary>
        /// 播放空间的大小
        /// </summary>
        /// <value>The size of the play arrange.</value>
        Size PlayArrangeSize { get; set; }
    }
}
