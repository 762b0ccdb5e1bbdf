using System;
using System.Windows;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiMelodyItem
	/// </summary>
    public interface ISamuraiMelodyItem : ISamuraiItemBase
	{
        /// <summary>
        /// IsFillMelodyData
        /// </summary>
        Boolean IsFillMelodyData
        {
            // IsFillMelodyData is settable on its own, so it is not derived from the read-only
            // mark and data lists.
            get;
            set;
        }

		/// <summary>
		/// MelodyMarkList
		/// </summary>
		ISamuraiMelodyMarkList MelodyMarkList
        {
            get;
        }

		/// <summary>
		/// MelodyDataList
		/// </summary>
        ISamuraiDataList MelodyDataList
        {
            get;
        }
	}
}
