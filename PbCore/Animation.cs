using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// A video of the tray. The video itself is the head; extending it (AnimationExtendManager) adds after it
    /// one tail item per part of the video, each knowing its head and the part it shows.
    /// </summary>
    public class Animation : MaterialAdvanceBase, IAnimation
    {
        #region Constants

        private const string LIST_CHANGED_FLAG_PROPERTY = "IsExtend";

        #endregion

        #region Fields

        private AnimationExtendType m_AnimationExtendType;
        private IAnimation m_Header;
        private ulong m_StartPoint = 0;
        private ulong m_StartFrame = 0;
        private ulong m_EndFrame;
        private bool m_IsExtend = false;
        private bool m_IsUnPriorityBeforeClose = false;
        private AnimationStyleEnum m_StyleEnum = AnimationStyleEnum.AnimationNormal;
        private int m_ExpandedCount = 0;
        private bool m_IsGetOriginList = true;
        private bool m_IsPauseListen = false;
        private ObservableCollection<IRange> m_OriginList = new ObservableCollection<IRange>();
        private PresentationTimeListFormate m_PresentationTimeFormate = null;

        private bool m_IsSoundItem = false;
        private bool m_IsFillSoundData = false;
        private SoundOption m_SoundOption = SoundOption.None;
        private SamuraiDataList m_SoundDataList = new SamuraiDataList();

        #endregion

        #region Constructor

        /// <summary>
        /// The video itself (a head)
        /// </summary>
        public Animation(IMaterial material)
            : this(material, AnimationExtendType.None)
        {
        }

        /// <summary>
        /// The video (None) or a part added by extending it (Tail)
        /// </summary>
        public Animation(IMaterial material, AnimationExtendType extendType)
            : base(material)
        {
            m_AnimationExtendType = extendType;
            // A head is its own header. AnimationExtendManager sets Header on each tail after
            // creating it.
            m_Header = this;
            // Covers the whole video until extending narrows a head to its first part. CloseOne
            // sets FrameNum back.
            m_EndFrame = material.FrameNum;
            if (AnimationExtendType.Tail == extendType)
            {
                m_StyleEnum = AnimationStyleEnum.Tail;
            }
            else
            {
                // Only a head gets a formatter, because only a head reads the places and shares
                // them out (see Refresh).
                m_PresentationTimeFormate = new PresentationTimeListFormate(this);
            }
        }

        #endregion

        #region IAnimation Members

        public AnimationExtendType AnimationExtendType
        {
            get { return m_AnimationExtendType; }
            set { m_AnimationExtendType = value; }
        }

        /// <summary>
        /// The video a tail belongs to; a head is its own header
        /// </summary>
        public IAnimation Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }

        /// <summary>
        /// Start of the part in milliseconds
        /// </summary>
        public ulong StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        /// <summary>
        /// First frame of the part
        /// </summary>
        public ulong StartFrame
        {
            get { return m_StartFrame; }
            set { m_StartFrame = value; }
        }

        /// <summary>
        /// Last frame of the part
        /// </summary>
        public ulong EndFrame
        {
            get { return m_EndFrame; }
            set { m_EndFrame = value; }
        }

        /// <summary>
        /// True while the tray shows the video's parts
        /// </summary>
        public bool IsExtend
        {
            get { return m_IsExtend; }
            set
            {
                m_IsExtend = value;
                // Raised on every set, even with the same value. It uses the name
                // ListChangedFlagProperty gives, so listeners see ListChangedFlag change.
                OnPropertyChanged(LIST_CHANGED_FLAG_PROPERTY);
            }
        }

        public bool IsUnPriorityBeforeClose
        {
            get { return m_IsUnPriorityBeforeClose; }
            set { m_IsUnPriorityBeforeClose = value; }
        }

        public AnimationStyleEnum StyleEnum
        {
            get { return m_StyleEnum; }
            set
            {
                m_StyleEnum = value;
                OnPropertyChanged("StyleEnum");
            }
        }

        public int ExpandedCount
        {
            get { return m_ExpandedCount; }
            set { m_ExpandedCount = value; }
        }

        #endregion

        #region IPresentationTimeTargetList Members

        public string ListChangedFlagProperty
        {
            get { return LIST_CHANGED_FLAG_PROPERTY; }
        }

        /// <summary>
        /// True when the places must be shared out among the parts
        /// </summary>
        public bool ListChangedFlag
        {
            get { return m_IsExtend; }
        }

        /// <summary>
        /// True: GetPresentationTimeList gives every place of the video; false: those of the head's own part
        /// </summary>
        public bool IsGetOriginList
        {
            get { return m_IsGetOriginList; }
            set { m_IsGetOriginList = value; }
        }

        public bool IsPauseListen
        {
            get { return m_IsPauseListen; }
            set { m_IsPauseListen = value; }
        }

        /// <summary>
        /// Reads again where the timeline shows the video
        /// </summary>
        public void Refresh()
        {
            // Tails never read places themselves. The head's read fills m_OriginList, which is
            // then shared out among its parts. IsPauseListen holds off both steps.
            if (!m_IsPauseListen && AnimationExtendType.Tail != m_AnimationExtendType)
            {
                ReadPresentationTimes(m_OriginList);
                if (null != m_PresentationTimeFormate)
                {
                    m_PresentationTimeFormate.SharedPtIntoChlid();
                }
            }
        }

        /// <summary>
        /// Puts into childRanges the places of allRanges whose clip starts in the child's part of the video
        /// </summary>
        public void CheckInChild(ObservableCollection<IRange> childRanges, ObservableCollection<IRange> allRanges, IPresentationTimeTarget child)
        {
            // A child that is not a video part gets no places.
            IAnimation part = child as IAnimation;
            if (null == part)
            {
                return;
            }
            foreach (IRange range in allRanges)
            {
                IRange activeRange;
                // A place whose clip is not found leaves activeRange null and is skipped.
                PbSourceMgr.FindSourceWithTimelineRange(Filename, range, out activeRange);
                // Both ends are inclusive because EndFrame is the part's last frame. Parts made by
                // AnimationExtendManager meet without overlap (0..299, 300..599 at 300 frames), so
                // a place lands in one part only.
                if (null != activeRange && part.StartFrame <= activeRange.FrameBegin && activeRange.FrameBegin <= part.EndFrame)
                {
                    childRanges.Add(range);
                }
            }
        }

        public override ObservableCollection<IRange> GetPresentationTimeList()
        {
            // Tails always use the base list. A head gives every place of the video only while
            // IsGetOriginList is true.
            if (m_IsGetOriginList && AnimationExtendType.Tail != m_AnimationExtendType)
            {
                return m_OriginList;
            }
            return base.GetPresentationTimeList();
        }

        /// <summary>
        /// The tails of the video, in order
        /// </summary>
        public IEnumerator<IPresentationTimeTarget> GetEnumerator()
        {
            // This is an iterator, so the factory runs on the first MoveNext, not at the call. A
            // null result gives an empty sequence.
            IAnimationEnumerable tails = AnimationEnumerableFactory.Create(this, AnimationEnumerableDirection.Forward);
            if (null != tails)
            {
                foreach (IAnimation tail in tails)
                {
                    yield return tail;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ISamuraiSoundItem Members

        public bool IsSoundItem
        {
            get { return m_IsSoundItem; }
            set { m_IsSoundItem = value; }
        }

        public ISamuraiDataList SoundDataList
        {
            get { return m_SoundDataList; }
        }

        public SoundOption SoundOption
        {
            get { return m_SoundOption; }
            set { m_SoundOption = value; }
        }

        public bool IsFillSoundData
        {
            get { return m_IsFillSoundData; }
            set { m_IsFillSoundData = value; }
        }

        public void ResetSamuraiSoundItem()
        {
            // Puts the sound state back to the values a new item starts with.
            m_SoundDataList.Clear();
            m_IsFillSoundData = false;
            m_IsSoundItem = false;
            m_SoundOption = SoundOption.None;
        }

        #endregion

        #region MaterialAdvanceBase Members

        protected override bool IsSamuraiItem
        {
            // IsPeopleItem and IsSmileItem come from the base class.
            get { return IsPeopleItem || IsSoundItem || IsSmileItem; }
        }

        #endregion
    }
}
