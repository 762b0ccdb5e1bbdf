using System;
using System.Windows;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiPeopleItem
	/// </summary>
    public interface ISamuraiPeopleItem : ISamuraiItemBase
	{
        /// <summary>
        /// IsPeopleItem
        /// </summary>
        Boolean IsPeopleItem
        {
            // IsPeopleItem and IsFillPeopleData are independent settable flags.
            get;
            set;
        }

		/// <summary>
		/// PeopleDataList
		/// </summary>
		ISamuraiDataList PeopleDataList
        {
            get;
        }

		/// <summary>
		/// PeopleOption
		/// </summary>
		PeopleOption PeopleOption
		{
			// PeopleOption also has a setter, separate from the read-only PeopleDataList.
			get;
			set;
		}

		/// <summary>
		/// IsFillPeopleData
		/// </summary>
		Boolean IsFillPeopleData
		{
			get;
			set;
		}

        /// <summary>
        /// ResetSamuraiPeopleItem
        /// </summary>
        void ResetSamuraiPeopleItem();
    }
}
