using System.Windows;

using Qualeno.HelperFacade;


namespace PbCore
{
    /// <summary>
    /// ISamuraiSearchItem
    /// </summary>
    public interface ISamuraiSearchItem
    {
        /// <summary>
        /// SamuraiPointStructArrayList 一致ポイント配列
        /// </summary>
        SamuraiPointStructArrayList PointList
        {
            get;
        }

        /// <summary>
        /// Status
        /// </summary>
        SamuraiStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// フィルター結果のハイライトを表示する
        /// </summary>
        Visibility ShowHighLight
        {
            // Visibility has three states. Hidden keeps layout space, and Collapsed does not.
            get;
            set;
        }

        /// <summary>
        /// ResetSamuraiSearchItem
        /// </summary>
        void ResetSamuraiSearchItem();

        /// <summary>
        /// FilterVisibility
        /// </summary>
        Visibility FilterVisibility
        {
            // FilterVisibility can be set directly and can also be changed through
            // UpdateFilterVisibility, which takes no arguments.
            get;
            set;
        }

        /// <summary>
        /// UpdateFilterVisibility
        /// </summary>
        void UpdateFilterVisibility();
    }
}
