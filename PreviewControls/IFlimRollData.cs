using System.Windows.Media;
using PbCore;
using System.Windows;

namespace PreviewControls
{
    /// <summary>
    /// 一个多类型胶片数据类型
    /// </summary>
    public interface IFlimRollData : ICanvasData
    {
        /// <summary>
        /// 优先级
        /// </summary>
        /// <value>The priority.</value>
        FlimPriority Priority { get; set; }

        /// <summary>
        /// 静态画面
        /// </summary>
        /// <value>The image.</value>
        ImageSource ImageSource { get; set; }

        /// <summary>
        /// 素材的起始帧
        /// </summary>
        /// <value>The start frame.</value>
        double StartFrame { get; set; }

        /// <summary>
        /// 素材的帧长度
        /// </summary>
        /// <value>The frame length.</value>
        double FrameLength { get; set; }

        /// <summary>
        /// 素材
        /// </summary>
        /// <value>The source.</value>
        SourceAdvance Source { get; set; }

        /// <summary>
        /// 创建图片用对象
        /// </summary>
        IImageCacheItem CreateImageItem();
    }
}
