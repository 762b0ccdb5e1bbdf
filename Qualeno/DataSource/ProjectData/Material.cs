/*
 * Describes one material file. The constructor fixes the file name, type, pixel size, length and
 * 3D flags, while the date, decoder state, orientation, 3D structure and priority list can still
 * be set. The frame count is not stored but derived from the length at the fixed timeline rate of
 * 30000/1001.
 */
using System.Collections;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A picture or movie file of the project, as the engine read it</summary>
    public class Material : IMaterial
    {
        #region Constants
        /// <summary>Frame rate numerator of the timeline (29.97 fps)</summary>
        public const ulong FRAMERATE = 30000;
        /// <summary>Frame rate denominator of the timeline</summary>
        public const ulong FRAMERATE_BASE = 1001;
        #endregion

        #region Fields
        private readonly string m_Filename;
        private readonly MaterialType m_Type;
        private readonly double m_Width;
        private readonly double m_Height;
        private readonly ulong m_Timelength;
        private readonly bool m_IsNvJPS;
        private readonly bool m_IsOriginal3D;
        /// <summary>
        /// The date starts as an empty string rather than null.
        /// </summary>
        private string m_DateTime = string.Empty;
        private MaterialState m_DecoderState = MaterialState.NORMAL;
        private StillOrientationEnum m_Orientation = StillOrientationEnum.OrientationNormal;
        private TreeDStructureInfoEnum m_TreeDFrameStructure = TreeDStructureInfoEnum.NoTreeD;
        /// <summary>
        /// A non-generic list; its setter turns null into a new empty list, so the getter never
        /// returns null.
        /// </summary>
        private IList m_PriorityList = new ArrayList();
        #endregion

        #region Constructor
        public Material(string filename, MaterialType type, double width, double height, ulong timelength, bool isNvJPS, bool isOriginal3D)
        {
            m_Filename = filename;
            m_Type = type;
            m_Width = width;
            m_Height = height;
            m_Timelength = timelength;
            m_IsNvJPS = isNvJPS;
            m_IsOriginal3D = isOriginal3D;
        }
        #endregion

        #region IMaterial Members
        public string Filename
        {
            get { return m_Filename; }
        }

        public MaterialType Type
        {
            get { return m_Type; }
        }

        public double Width
        {
            get { return m_Width; }
        }

        public double Height
        {
            get { return m_Height; }
        }

        public ulong Timelength
        {
            get { return m_Timelength; }
        }

        public ulong FrameNum
        {
            // Integer arithmetic multiplies first and truncates at the end: 10000 ms gives
            // 300000000 / 1001000 = 299.7, so 299 frames, and a still picture with length 0 gives
            // 0 frames.
            get { return m_Timelength * FRAMERATE / (FRAMERATE_BASE * 1000); }
        }

        public ulong Framerate
        {
            // The timeline rate is always returned, whatever rate the file itself has.
            get { return FRAMERATE; }
        }

        public ulong FramerateBase
        {
            get { return FRAMERATE_BASE; }
        }

        public string DateTime
        {
            get { return m_DateTime; }
            set { m_DateTime = value; }
        }

        public MaterialState DecoderState
        {
            get { return m_DecoderState; }
            set { m_DecoderState = value; }
        }

        public StillOrientationEnum Orientation
        {
            get { return m_Orientation; }
            set { m_Orientation = value; }
        }

        public TreeDStructureInfoEnum TreeDFrameStructure
        {
            get { return m_TreeDFrameStructure; }
            set { m_TreeDFrameStructure = value; }
        }

        public bool IsNvJPS
        {
            get { return m_IsNvJPS; }
        }

        public bool IsOriginal3D
        {
            get { return m_IsOriginal3D; }
        }
        #endregion

        #region Properties
        /// <summary>The user's priority marks, saved with the project (frames of a movie; 0 for a marked still)</summary>
        public IList PriorityList
        {
            get { return m_PriorityList; }
            set { m_PriorityList = value ?? new ArrayList(); }
        }
        #endregion
    }
}
