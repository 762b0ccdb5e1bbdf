namespace PbCore
{
    /// <summary>
    /// ISamuraiScene
    /// </summary>
	public interface ISamuraiScene : ISamuraiDataItem
	{
        /// <summary>
        /// InPoint
        /// </summary>
        long InPoint
        {
            // InPoint, OutPoint and ThumbnailPoint are signed long, unlike the UInt64 points in
            // ISamuraiMark, so converting between them needs an explicit cast.
            get;
            set;
        }

        /// <summary>
        /// OutPoint
        /// </summary>
        long OutPoint
        {
            get;
            set;
        }

        /// <summary>
        /// ThumbnailPoint
        /// </summary>
        long ThumbnailPoint
        {
            get;
            set;
        }
	}
}
