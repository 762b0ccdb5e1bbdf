using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Qualeno.DataSource.ProjectData;
using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>
    /// A material of the tray: the engine's material (IMaterial) with what the tray shows and keeps of it
    /// (picture, priority mark, filter state, Samurai analysis, where the timeline uses it).
    /// </summary>
    public abstract class MaterialAdvanceBase : SamuraiItemBase, IMaterialAdvanceBase
    {
        #region Constants

        /// <summary>
        /// Name of the property holding the presentation times as text
        /// </summary>
        public const string PRESENTATION_TIME_PROPERTY = "PresentationTime";

        #endregion

        #region Fields

        /// <summary>
        /// Every IMaterial member forwards to this object; a null material makes them throw
        /// NullReferenceException.
        /// </summary>
        private IMaterial m_Material;
        private ImageSource m_ImageSource = null;
        private IThumbnailImage m_ThumbnailImage = null;
        private Visibility m_ShowSelectPriority = Visibility.Hidden;
        private ArrayList m_TempPriorityArray = new ArrayList();
        private IList m_PriorityList = new ArrayList();
        private int m_ExpandInsertIndex = 0;
        private bool m_IsAvailablePath = true;
        private string m_PresentationTime = string.Empty;
        private ObservableCollection<IRange> m_PresentationTimeList = new ObservableCollection<IRange>();

        private bool m_IsPeopleItem = false;
        private bool m_IsSmileItem = false;
        private bool m_IsFillPeopleData = false;
        private bool m_IsFillSmileData = false;
        private PeopleOption m_PeopleOption = PeopleOption.None;
        private SamuraiDataList m_PeopleDataList = new SamuraiDataList();
        private SamuraiDataList m_SmileDataList = new SamuraiDataList();
        private SamuraiDataItemList m_SmileObjectList = new SamuraiDataItemList();

        #endregion

        #region Constructor

        protected MaterialAdvanceBase(IMaterial material)
        {
            m_Material = material;
        }

        #endregion

        #region IMaterial Members

        public string Filename
        {
            get { return m_Material.Filename; }
        }

        public MaterialType Type
        {
            get { return m_Material.Type; }
        }

        public double Width
        {
            get { return m_Material.Width; }
        }

        public double Height
        {
            get { return m_Material.Height; }
        }

        public virtual ulong Timelength
        {
            get { return m_Material.Timelength; }
        }

        public ulong FrameNum
        {
            get { return m_Material.FrameNum; }
        }

        public ulong Framerate
        {
            get { return m_Material.Framerate; }
        }

        public ulong FramerateBase
        {
            get { return m_Material.FramerateBase; }
        }

        public string DateTime
        {
            get { return m_Material.DateTime; }
            // Writes through to the engine's material without raising PropertyChanged, though
            // RecorderTicks depends on it.
            set { m_Material.DateTime = value; }
        }

        public MaterialState DecoderState
        {
            get { return m_Material.DecoderState; }
            // Writes through to the engine's material without raising PropertyChanged.
            set { m_Material.DecoderState = value; }
        }

        public StillOrientationEnum Orientation
        {
            get { return m_Material.Orientation; }
            set
            {
                m_Material.Orientation = value;
                // Raised after the write so bindings read the new value.
                OnPropertyChanged("Orientation");
            }
        }

        public TreeDStructureInfoEnum TreeDFrameStructure
        {
            get { return m_Material.TreeDFrameStructure; }
            set
            {
                m_Material.TreeDFrameStructure = value;
                OnPropertyChanged("TreeDFrameStructure");
            }
        }

        public bool IsNvJPS
        {
            get { return m_Material.IsNvJPS; }
        }

        public bool IsOriginal3D
        {
            get { return m_Material.IsOriginal3D; }
        }

        #endregion

        #region IMaterialAdvanceBase Members

        public IMaterial Material
        {
            get { return m_Material; }
        }

        /// <summary>
        /// Path of the file (the same as Filename)
        /// </summary>
        public override string FilePath
        {
            get { return m_Material.Filename; }
        }

        public string ShortFileName
        {
            get { return Path.GetFileName(m_Material.Filename); }
        }

        public Visibility ShowSelectPriority
        {
            get { return m_ShowSelectPriority; }
            set
            {
                m_ShowSelectPriority = value;
                OnPropertyChanged("ShowSelectPriority");
                // PrioritySortPath is derived from ShowSelectPriority, so its change is raised
                // too.
                OnPropertyChanged("PrioritySortPath");
            }
        }

        public ImageSource ImageSource
        {
            get { return m_ImageSource; }
            set
            {
                m_ImageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// The picture the engine gave; setting it shows it (ImageSource)
        /// </summary>
        public IThumbnailImage ThumbnailImage
        {
            get { return m_ThumbnailImage; }
            set
            {
                m_ThumbnailImage = value;
                if (null == value)
                {
                    ImageSource = null;
                }
                else
                {
                    // A weak picture already collected, or not an ImageSource, leaves ImageSource
                    // null.
                    ImageSource = value.IsWeakImage ? value.WeakImage.Target as ImageSource : value.StrongImage;
                }
            }
        }

        public double ImageWidth
        {
            get { return m_Material.Width; }
        }

        public double ImageHeight
        {
            get { return m_Material.Height; }
        }

        /// <summary>
        /// The priority marks being edited (frames of a video; for a still its mark is ShowSelectPriority)
        /// </summary>
        public ArrayList TempPriorityArray
        {
            get { return m_TempPriorityArray; }
            // Null becomes an empty list, so readers never get null.
            set { m_TempPriorityArray = value ?? new ArrayList(); }
        }

        /// <summary>
        /// The priority marks kept in the project: those of the engine's material, which the project file saves
        /// </summary>
        public IList PriorityList
        {
            get
            {
                Material own = m_Material as Material;
                // When the engine's material is a Material, its list is the one read and written;
                // the local list is used only otherwise.
                return null == own ? m_PriorityList : own.PriorityList;
            }
            set
            {
                Material own = m_Material as Material;
                if (null == own)
                {
                    m_PriorityList = value ?? new ArrayList();
                }
                else
                {
                    // Passed through as given, null included; only the local list replaces null
                    // with an empty list.
                    own.PriorityList = value;
                }
            }
        }

        public int ExpandInsertIndex
        {
            get { return m_ExpandInsertIndex; }
            set { m_ExpandInsertIndex = value; }
        }

        /// <summary>
        /// The recording date in ticks (0 when the date cannot be read)
        /// </summary>
        public long RecorderTicks
        {
            get
            {
                System.DateTime date;
                // Read with the invariant culture; a null or unreadable date gives 0.
                if (System.DateTime.TryParse(m_Material.DateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return date.Ticks;
                }
                return 0;
            }
        }

        /// <summary>
        /// 1 for a material with a priority mark, 0 without (sorting by priority)
        /// </summary>
        public int PrioritySortPath
        {
            // Visible gives 1; Hidden and Collapsed give 0.
            get { return Visibility.Visible == m_ShowSelectPriority ? 1 : 0; }
        }

        /// <summary>
        /// Size of the file in bytes (0 when it cannot be read)
        /// </summary>
        public double Size
        {
            get
            {
                // Reads the disk on every call; a missing file gives 0. A null, empty or invalid
                // path makes FileInfo throw.
                FileInfo info = new FileInfo(m_Material.Filename);
                return info.Exists ? info.Length : 0;
            }
        }

        public bool IsAvailablePath
        {
            get { return m_IsAvailablePath; }
            set
            {
                m_IsAvailablePath = value;
                OnPropertyChanged("IsAvailablePath");
            }
        }

        /// <summary>
        /// True while the material is in the browsing pool of PbMaterialMgr
        /// </summary>
        public bool IsIexploreMaterial
        {
            get
            {
                // A null pool counts as not containing the material.
                MaterialAdvanceCollection pool = PbMaterialMgr.m_IexploreMaterialCollection;
                return null != pool && pool.Contains(this);
            }
        }

        /// <summary>
        /// Lets go of the picture the engine gave
        /// </summary>
        public void ReleaseFacadeMaterial()
        {
            // Set through the property, so ImageSource is cleared too and its change is raised.
            ThumbnailImage = null;
        }

        #endregion

        #region IPresentationTimeTarget Members

        /// <summary>
        /// Where the timeline shows the material, as text
        /// </summary>
        public string PresentationTime
        {
            get { return m_PresentationTime; }
        }

        public string PresentationTimeListProperty
        {
            get { return PRESENTATION_TIME_PROPERTY; }
        }

        public void ChangedPresentationTimeProperty(string newValue)
        {
            m_PresentationTime = newValue;
            // Raised under the same name PresentationTimeListProperty returns.
            OnPropertyChanged(PRESENTATION_TIME_PROPERTY);
        }

        /// <summary>
        /// The places (timeline ranges) where the timeline shows the material
        /// </summary>
        public virtual ObservableCollection<IRange> GetPresentationTimeList()
        {
            return m_PresentationTimeList;
        }

        /// <summary>
        /// The places where the timeline shows the material (sorting by presentation time)
        /// </summary>
        public ObservableCollection<IRange> RangeCollection
        {
            // Goes through the virtual method, so an override's list is used here too.
            get { return GetPresentationTimeList(); }
        }

        /// <summary>
        /// Lets go of the pictures and places when the material leaves the tray
        /// </summary>
        public virtual void Release()
        {
            ReleaseFacadeMaterial();
            // Clears only this class's own list; a list returned by an override of
            // GetPresentationTimeList is not cleared here.
            m_PresentationTimeList.Clear();
        }

        /// <summary>
        /// Fills the list with the timeline ranges of the clips showing the material, in timeline order
        /// </summary>
        protected void ReadPresentationTimes(ObservableCollection<IRange> list)
        {
            // Cleared first, so without a project or a made timeline the list ends empty.
            list.Clear();
            IProject project = PbProjectMgr.CurrentProject;
            if (null == project || null == project.TimelineObject || !PbProjectMgr.IsTimelineMaked)
            {
                return;
            }
            ITimeline timeline = project.TimelineObject;
            for (int i = 0; i < timeline.Count; i++)
            {
                // File names match ordinally, ignoring case. A file used by several clips adds one
                // range for each clip.
                if (string.Equals(timeline[i].VedioFile, Filename, StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(timeline[i].TimelineRange);
                }
            }
        }

        #endregion

        #region ISamuraiSearchItem Members

        /// <summary>
        /// Shows the material when it passes the tray's filter (kind, people, voices, smiles, bad shots) and
        /// counts it among the filter's results
        /// </summary>
        public override void UpdateFilterVisibility()
        {
            bool filterToAnimation;
            bool filterToStill;
            // With neither kind flag set, every kind passes; with both set, either kind passes.
            PbMaterialMgr.GetMaterialTypeFilter(out filterToAnimation, out filterToStill);

            bool visible = true;
            if (filterToAnimation || filterToStill)
            {
                // Example: with only the animation flag set, a still picture is hidden.
                visible = (filterToAnimation && this is IAnimation) || (filterToStill && this is IStillPicture);
            }
            // The analysis filter is on when any people or voice condition is chosen or the smile
            // filter is set.
            bool samuraiFilter = 0 < PbMaterialMgr.GetUserSelectedPeopleCondition()
                || 0 < PbMaterialMgr.GetUserSelectedSoundCondition()
                || PbMaterialMgr.GetFilterToSmile();
            if (visible && samuraiFilter)
            {
                visible = IsSamuraiItem;
            }
            // The bad-shot filter applies whether or not the analysis filter is on.
            if (visible && PbMaterialMgr.GetFilterToBadshot() && IsBadShot)
            {
                visible = false;
            }

            FilterVisibility = visible ? Visibility.Visible : Visibility.Collapsed;
            // Highlighted only when the analysis filter is on and the material passes it; Hidden
            // keeps its layout space, unlike Collapsed.
            ShowHighLight = visible && samuraiFilter ? Visibility.Visible : Visibility.Hidden;
            if (visible)
            {
                PbMaterialMgr.AddFilterItem(this);
            }
            else
            {
                PbMaterialMgr.RemoveFilterItem(this);
            }
        }

        /// <summary>
        /// True when the analysis found what the people, voice or smile filter asks for
        /// </summary>
        protected abstract bool IsSamuraiItem
        {
            get;
        }

        /// <summary>
        /// True for a shaken or blurred picture
        /// </summary>
        protected virtual bool IsBadShot
        {
            get { return false; }
        }

        #endregion

        #region ISamuraiPeopleItem Members

        public bool IsPeopleItem
        {
            get { return m_IsPeopleItem; }
            set { m_IsPeopleItem = value; }
        }

        public ISamuraiDataList PeopleDataList
        {
            get { return m_PeopleDataList; }
        }

        public PeopleOption PeopleOption
        {
            get { return m_PeopleOption; }
            set { m_PeopleOption = value; }
        }

        public bool IsFillPeopleData
        {
            get { return m_IsFillPeopleData; }
            set { m_IsFillPeopleData = value; }
        }

        public void ResetSamuraiPeopleItem()
        {
            // Back to not analysed; with the fill flag false, the people data must be read again.
            // No change notification is raised.
            m_PeopleDataList.Clear();
            m_IsFillPeopleData = false;
            m_IsPeopleItem = false;
            m_PeopleOption = PeopleOption.None;
        }

        #endregion

        #region ISamuraiSmileItem Members

        public bool IsSmileItem
        {
            get { return m_IsSmileItem; }
            set { m_IsSmileItem = value; }
        }

        public ISamuraiDataList SmileDataList
        {
            get { return m_SmileDataList; }
        }

        public ISamuraiDataItemList SmileObjectList
        {
            get { return m_SmileObjectList; }
        }

        public bool IsFillSmileData
        {
            get { return m_IsFillSmileData; }
            set { m_IsFillSmileData = value; }
        }

        public void ResetSamuraiSmileItem()
        {
            // Back to not analysed for smiles; both smile lists and both flags are reset together.
            m_SmileDataList.Clear();
            m_SmileObjectList.Clear();
            m_IsFillSmileData = false;
            m_IsSmileItem = false;
        }

        #endregion
    }
}
