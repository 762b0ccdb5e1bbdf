using System;
using System.Windows;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiSoundItem
	/// </summary>
    public interface ISamuraiSoundItem : ISamuraiItemBase
	{
        /// <summary>
        /// IsSoundItem
        /// </summary>
        Boolean IsSoundItem
        {
            // IsSoundItem and IsFillSoundData are independent settable flags.
            get;
            set;
        }

		/// <summary>
		/// SoundDataList
		/// </summary>
		ISamuraiDataList SoundDataList
        {
            get;
        }

		/// <summary>
		/// SoundOption
		/// </summary>
		SoundOption SoundOption
		{
			// SoundOption has a setter, separate from the read-only SoundDataList.
			get;
			set;
		}

		/// <summary>
		/// IsFillSoundData
		/// </summary>
		Boolean IsFillSoundData
		{
			get;
			set;
		}

        /// <summary>
        /// ResetSamuraiSoundItem
        /// </summary>
        void ResetSamuraiSoundItem();
    }
}
