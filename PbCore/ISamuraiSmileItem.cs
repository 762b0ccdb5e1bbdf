using System;
using System.Windows;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiSmileItem
	/// </summary>
    public interface ISamuraiSmileItem : ISamuraiItemBase
	{
        /// <summary>
        /// IsSmileItem
        /// </summary>
        Boolean IsSmileItem
        {
            get;
            set;
        }

		/// <summary>
		/// SmileDataList
		/// </summary>
		ISamuraiDataList SmileDataList
        {
            // SmileDataList holds ISamuraiData, while SmileObjectList holds ISamuraiDataItem
            // entries such as ISamuraiScene.
            get;
        }

		/// <summary>
		/// SmileObjectList
		/// </summary>
		ISamuraiDataItemList SmileObjectList
        {
            get;
        }

		/// <summary>
		/// IsFillSmileData
		/// </summary>
		Boolean IsFillSmileData
        {
            // IsSmileItem and IsFillSmileData are separate settable flags.
            get;
            set;
        }

        /// <summary>
        /// ResetSamuraiSmileItem
        /// </summary>
        void ResetSamuraiSmileItem();
    }
}
