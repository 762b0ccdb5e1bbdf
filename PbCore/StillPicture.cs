using System.Collections.ObjectModel;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// A still picture of the tray
    /// </summary>
    public class StillPicture : MaterialAdvanceBase, IStillPicture
    {
        #region Fields

        private StillOrientationEnum m_PreviewStillOrientation;
        private bool m_IsFailureExtent = false;
        private bool m_IsFillFailureExtentData = false;
        private SamuraiDataList m_FailureExtentDataList = new SamuraiDataList();

        #endregion

        #region Constructor

        public StillPicture(IMaterial material)
            : base(material)
        {
            // The preview starts from the material's orientation. Later changes to Orientation
            // show only after PreviewStart or a reset.
            m_PreviewStillOrientation = material.Orientation;
        }

        #endregion

        #region IStillPicture Members

        /// <summary>
        /// The orientation the preview shows
        /// </summary>
        public StillOrientationEnum PreviewStillOrientation
        {
            get { return m_PreviewStillOrientation; }
            // Changes only what the preview shows; the picture's own Orientation stays as it is.
            set { m_PreviewStillOrientation = value; }
        }

        /// <summary>
        /// The preview starts with the picture's own orientation
        /// </summary>
        public void PreviewStart()
        {
            m_PreviewStillOrientation = Orientation;
        }

        /// <summary>
        /// The preview ended: back to the picture's own orientation
        /// </summary>
        public void PreviewOverReset()
        {
            m_PreviewStillOrientation = Orientation;
        }

        /// <summary>
        /// The preview moved fast forward or back: back to the picture's own orientation
        /// </summary>
        public void PreviewFFDorREW()
        {
            m_PreviewStillOrientation = Orientation;
        }

        #endregion

        #region ISamuraiFailureExtentItem Members

        public ISamuraiDataList FailureExtentDataList
        {
            get { return m_FailureExtentDataList; }
        }

        /// <summary>
        /// True when the analysis found the picture shaken or blurred
        /// </summary>
        public bool IsFailureExtent
        {
            get { return m_IsFailureExtent; }
            set { m_IsFailureExtent = value; }
        }

        public bool IsFillFailureExtentData
        {
            get { return m_IsFillFailureExtentData; }
            set { m_IsFillFailureExtentData = value; }
        }

        /// <summary>
        /// The list and both flags are cleared together, so IsBadShot reads false until the
        /// analysis runs again.
        /// </summary>
        public void ResetSamuraiFailureExtentItem()
        {
            m_FailureExtentDataList.Clear();
            m_IsFillFailureExtentData = false;
            m_IsFailureExtent = false;
        }

        #endregion

        #region MaterialAdvanceBase Members

        /// <summary>
        /// The places where the timeline shows the picture, read from the current timeline
        /// </summary>
        public override ObservableCollection<IRange> GetPresentationTimeList()
        {
            ObservableCollection<IRange> list = base.GetPresentationTimeList();
            // The base list is filled in place and then returned.
            ReadPresentationTimes(list);
            return list;
        }

        protected override bool IsSamuraiItem
        {
            // Only the people or smile analysis makes this a Samurai item. A failure extent alone
            // does not.
            get { return IsPeopleItem || IsSmileItem; }
        }

        protected override bool IsBadShot
        {
            // Bad shot follows IsFailureExtent alone, even while IsFillFailureExtentData is false.
            get { return m_IsFailureExtent; }
        }

        #endregion
    }
}
