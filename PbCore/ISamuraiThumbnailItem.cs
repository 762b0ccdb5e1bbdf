using System;
using System.Windows;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiThumbnailItem
	/// </summary>
    public interface ISamuraiThumbnailItem : ISamuraiItemBase
	{
        /// <summary>
        /// IsFillThumbnailData
        /// </summary>
        Boolean IsFillThumbnailData
        {
            get;
            set;
        }

		/// <summary>
		/// ThumbnailDataList
		/// </summary>
		ISamuraiDataList ThumbnailDataList
        {
            get;
        }

		/// <summary>
		/// MarkList
		/// </summary>
		ISamuraiMarkList MarkList
        {
            get;
        }

		/// <summary>
		/// Log
		/// </summary>
        GetMarkListLogEnum Log
        {
            // Finer steps include coarser bits. TenSecond is 0x111, which contains OneMinute 0x11
            // and FiveMinute 0x1.
            get;
            set;
        }

        /// <summary>
        /// ResetSamuraiThumbnailItem
        /// </summary>
        void ResetSamuraiThumbnailItem();
    }
}
