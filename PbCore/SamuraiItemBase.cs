using System.ComponentModel;
using System.Windows;
using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// An item (a material of the tray, a clip of the storyboard) with its Samurai content analysis: the
    /// helper service's analysis of its file, its analysis status, the scenes found and how the filter shows it
    /// </summary>
    public abstract class SamuraiItemBase : ISamuraiItemBase, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Null until Item is set. ResetSamuraiItemBase sets it back to null.
        /// </summary>
        private IHelperSamuraiItem m_Item = null;
        private SamuraiStatus m_Status = SamuraiStatus.NotCheck;
        private Visibility m_ShowHighLight = Visibility.Hidden;
        private Visibility m_FilterVisibility = Visibility.Visible;
        private SamuraiPointStructArrayList m_PointList = new SamuraiPointStructArrayList();
        /// <summary>
        /// Stays false until it is set through IsFillThumbnailData. ResetSamuraiThumbnailItem sets
        /// it back.
        /// </summary>
        private bool m_IsFillThumbnailData = false;
        private SamuraiDataList m_ThumbnailDataList = new SamuraiDataList();
        private SamuraiMarkList m_MarkList = new SamuraiMarkList();
        private GetMarkListLogEnum m_Log = GetMarkListLogEnum.None;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IHelperSamurai Members

        /// <summary>
        /// The file
        /// </summary>
        public abstract string FilePath
        {
            get;
        }

        /// <summary>
        /// State of the file's analysis; the helper service analyses no file here
        /// </summary>
        public samurai_state State
        {
            get { return samurai_state.SAMURAI_STATE_NOT_ANALYZED; }
        }

        /// <summary>
        /// The analysis of the file, null while it is not analysed
        /// </summary>
        public IHelperSamuraiItem Item
        {
            get { return m_Item; }
            // Setting Item raises no PropertyChanged.
            set { m_Item = value; }
        }

        #endregion

        #region ISamuraiItemBase Members

        /// <summary>
        /// Asks whether the analysis is reachable; without a helper analysis nothing changes
        /// </summary>
        public void CheckOnLine()
        {
        }

        /// <summary>
        /// Drops the analysis and the search results. Status, FilterVisibility and the thumbnail
        /// data are kept; ResetSamuraiThumbnailItem clears the thumbnail data.
        /// </summary>
        public void ResetSamuraiItemBase()
        {
            m_Item = null;
            ResetSamuraiSearchItem();
        }

        #endregion

        #region ISamuraiSearchItem Members

        public SamuraiPointStructArrayList PointList
        {
            get { return m_PointList; }
        }

        public SamuraiStatus Status
        {
            get { return m_Status; }
            set
            {
                // Raised on every set, even when the value is unchanged.
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        public Visibility ShowHighLight
        {
            get { return m_ShowHighLight; }
            set
            {
                m_ShowHighLight = value;
                OnPropertyChanged("ShowHighLight");
            }
        }

        public Visibility FilterVisibility
        {
            get { return m_FilterVisibility; }
            set
            {
                m_FilterVisibility = value;
                OnPropertyChanged("FilterVisibility");
            }
        }

        public void ResetSamuraiSearchItem()
        {
            // Clearing the list raises no notification; only the ShowHighLight change is reported.
            m_PointList.Clear();
            ShowHighLight = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the item as the filter asks; an item outside the tray is always shown
        /// </summary>
        public virtual void UpdateFilterVisibility()
        {
        }

        #endregion

        #region ISamuraiThumbnailItem Members (of the items that have thumbnails: Animation, SourceAdvance)

        public bool IsFillThumbnailData
        {
            get { return m_IsFillThumbnailData; }
            // Raises no PropertyChanged, unlike Status and the visibilities.
            set { m_IsFillThumbnailData = value; }
        }

        public ISamuraiDataList ThumbnailDataList
        {
            get { return m_ThumbnailDataList; }
        }

        public ISamuraiMarkList MarkList
        {
            get { return m_MarkList; }
        }

        public GetMarkListLogEnum Log
        {
            get { return m_Log; }
            set { m_Log = value; }
        }

        /// <summary>
        /// Status, PointList, the visibilities and Item are left as they are.
        /// </summary>
        public void ResetSamuraiThumbnailItem()
        {
            m_ThumbnailDataList.Clear();
            m_MarkList.Clear();
            m_IsFillThumbnailData = false;
            m_Log = GetMarkListLogEnum.None;
        }

        #endregion
    }
}
