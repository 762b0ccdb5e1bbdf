using PbCore;

namespace PreviewControls
{
    /// <summary>
    /// 静态图片缓存对象接口
    /// </summary>
    public interface IImageCacheItem
    {
        /// <summary>
        /// 素材
        /// </summary>
        /// <value>The source.</value>
        SourceAdvance Source { get; }

        /// <summary>
        /// 帧位置
        /// </summary>
        /// <value>The image frame.</value>
        ulong ImageFrame { get; set; }

        /// <value>The image point.</value>
        ulong ImagePoint { get; set; }

        /// <summary>
        /// 赛门反馈标志
        /// </summary>
        /// <value>The mark.</value>
        ISamuraiMark mark { get; set; }
    }
}
