using System;
using System.Windows;

using Qualeno.HelperFacade;



namespace PbCore
{
    /// <summary>
    /// ISamuraiFailureExtentItem
    /// </summary>
	public interface ISamuraiFailureExtentItem : ISamuraiItemBase
	{
		/// <summary>
		/// FailureExtentDataList
		/// </summary>
		ISamuraiDataList FailureExtentDataList
		{
			// Two independent settable flags sit beside this read-only list. Nothing here keeps
			// them in step with its contents.
			get;
		}

		/// <summary>
		/// IsFailureExtent
		/// </summary>
		Boolean IsFailureExtent
		{
			get;
			set;
		}

		/// <summary>
		/// IsFillFailureExtentData
		/// </summary>
		Boolean IsFillFailureExtentData
		{
			get;
			set;
		}

        /// <summary>
        /// ResetSamuraiFailureExtentItem
        /// </summary>
        void ResetSamuraiFailureExtentItem();
	}
}
