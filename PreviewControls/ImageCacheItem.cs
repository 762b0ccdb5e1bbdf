using PbCore;

namespace PreviewControls
{
    /// <summary>
    /// 静态图片缓存对象
    /// </summary>
    public class ImageCacheItem : IImageCacheItem
    {
        /// <summary>
        /// 素材
        /// </summary>
        private PbCore.SourceAdvance m_source;

        /// <summary>
        /// 帧位置
        /// </summary>
        private ulong m_imageFrame;

        /// <summary>
        /// Stored alongside the frame with no link between them; setting one never changes the
        /// other.
        /// </summary>
        private ulong m_imagePoint;

        /// <summary>
        /// 赛门反馈标志
        /// </summary>
        private PbCore.ISamuraiMark m_mark;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageCacheItem"/> class.
        /// </summary>
        public ImageCacheItem(PbCore.SourceAdvance source)
        {
            // Only the source is set here. ImageFrame and ImagePoint start at 0 and mark at null
            // until assigned.
            m_source = source;
        }

        /// <summary>
        /// 素材
        /// </summary>
        public PbCore.SourceAdvance Source
        {
            get
            {
                return m_source;
            }
        }

        /// <summary>
        /// 帧位置
        /// </summary>
        public ulong ImageFrame
        {
            get
            {
                return m_imageFrame;
            }
            // No range check; any ulong value is accepted.
            set
            {
                m_imageFrame = value;
            }
        }

        public ulong ImagePoint
        {
            get
            {
                return m_imagePoint;
            }
            set
            {
                m_imagePoint = value;
            }
        }

        /// <summary>
        /// 赛门反馈标志
        /// </summary>
        public ISamuraiMark mark
        {
            // Returns null until a mark has been assigned.
            get
            {
                return m_mark;
            }
            set
            {
                m_mark = value;
            }
        }
    }
}
