namespace PbCore
{
    /// <summary>
    /// A scene of a movie found by the Samurai content analysis: where it is and what is in it
    /// </summary>
    public struct SamuraiPointStruct
    {
        #region Fields

        private long m_InPoint;
        private long m_OutPoint;
        private bool m_IsSmile;
        private PeopleOption m_PeopleOption;
        private SoundOption m_SoundOption;

        #endregion

        #region Constructor

        /// <summary>
        /// A scene from inPoint to outPoint (milliseconds), with the people and voices found in it
        /// </summary>
        public SamuraiPointStruct(long inPoint, long outPoint, PeopleOption peopleOption = PeopleOption.None, SoundOption soundOption = SoundOption.None)
        {
            m_InPoint = inPoint;
            m_OutPoint = outPoint;
            // A struct constructor must assign every field. IsSmile always starts false and is set
            // later through the property.
            m_IsSmile = false;
            m_PeopleOption = peopleOption;
            m_SoundOption = soundOption;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Start of the scene in milliseconds
        /// </summary>
        public long InPoint
        {
            get { return m_InPoint; }
        }

        /// <summary>
        /// End of the scene in milliseconds
        /// </summary>
        public long OutPoint
        {
            get { return m_OutPoint; }
        }

        /// <summary>
        /// True when a smiling face is in the scene
        /// </summary>
        public bool IsSmile
        {
            get { return m_IsSmile; }
            // This is a struct, so a copy read from a list or a foreach changes only the copy. Set
            // IsSmile before the scene is stored.
            set { m_IsSmile = value; }
        }

        /// <summary>
        /// People in the scene
        /// </summary>
        public PeopleOption PeopleOption
        {
            get { return m_PeopleOption; }
        }

        /// <summary>
        /// Voices in the scene
        /// </summary>
        public SoundOption SoundOption
        {
            get { return m_SoundOption; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when the point (milliseconds) lies in the scene
        /// </summary>
        public bool Contains(ulong point)
        {
            // Both ends count as inside: a scene from 1000 to 2000 holds 1000 and 2000 but not
            // 2001. A negative InPoint cast to ulong becomes a very large value, and the scene
            // then holds no normal point.
            return (ulong)m_InPoint <= point && point <= (ulong)m_OutPoint;
        }

        #endregion
    }
}
