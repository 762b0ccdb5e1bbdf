/*
 * Holds the settings of one movie project in plain fields: its id, file name, materials, aspect,
 * sound choices, order tactic, length, template and timeline. Callers read and write them through
 * the IProject properties, and the setters store values without checking them. Only the material
 * count is derived, read from the list each time, and only the audio file is kept from being null.
 * The template and timeline start as null and stay so until a caller sets them.
 */
using System;
using System.Collections.Generic;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A movie project</summary>
    public class Project : IProject
    {
        #region Fields
        /// <summary>
        /// Set once at construction and with no setter, so a project keeps the same id for its
        /// whole life.
        /// </summary>
        private string m_Uuid;
        private string m_Filename = string.Empty;
        /// <summary>
        /// Readonly and never replaced, so the list handed out by Materials and the count in
        /// MaterialNum always refer to the same list.
        /// </summary>
        private readonly List<IMaterial> m_Materials = new List<IMaterial>();
        private AspectType m_Aspect = AspectType.AspectHD;
        private VoiceType m_VoiceChoice = VoiceType.Record;
        /// <summary>
        /// Starts at 50; the code keeps no range here, so any uint is stored as given.
        /// </summary>
        private uint m_MixRate = 50;
        private long m_MovieLength = 0;
        private TacticOrderOfMaterials m_TacticOrder = TacticOrderOfMaterials.NarrationFirst;
        private bool m_BadShot = false;
        private string m_AudioFile = string.Empty;
        private ITemplate m_TemplateObject = null;
        private ITimeline m_TimelineObject = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Gives a new project a fresh id: Guid.NewGuid().ToString() yields the 36-character
        /// hyphenated form of 8-4-4-4-12 hex digits.
        /// </summary>
        public Project()
            : this(Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// Takes a known id and stores it as given, null included.
        /// </summary>
        public Project(string uuid)
        {
            m_Uuid = uuid;
        }
        #endregion

        #region IProject Members
        public string Uuid
        {
            get { return m_Uuid; }
        }

        public string Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }

        public int MaterialNum
        {
            // Counted from the list on each read, so materials added through Materials show up
            // here at once.
            get { return m_Materials.Count; }
        }

        public AspectType Aspect
        {
            get { return m_Aspect; }
            set { m_Aspect = value; }
        }

        public VoiceType VoiceChoice
        {
            get { return m_VoiceChoice; }
            set { m_VoiceChoice = value; }
        }

        public uint MixRate
        {
            get { return m_MixRate; }
            set { m_MixRate = value; }
        }

        public long MovieLength
        {
            get { return m_MovieLength; }
            set { m_MovieLength = value; }
        }

        public TacticOrderOfMaterials TacticOrder
        {
            get { return m_TacticOrder; }
            set { m_TacticOrder = value; }
        }

        public bool BadShot
        {
            get { return m_BadShot; }
            set { m_BadShot = value; }
        }

        public string AudioFile
        {
            get { return m_AudioFile; }
            // A null is stored as the empty string, so readers get a string without a null check;
            // Filename has no such rule.
            set { m_AudioFile = value ?? string.Empty; }
        }

        public ITemplate TemplateObject
        {
            get { return m_TemplateObject; }
            set { m_TemplateObject = value; }
        }

        public ITimeline TimelineObject
        {
            get { return m_TimelineObject; }
            set { m_TimelineObject = value; }
        }
        #endregion

        #region Properties
        /// <summary>The materials, in the order they were added</summary>
        public IList<IMaterial> Materials
        {
            // Hands out the live list, not a copy: adding or removing through it changes the
            // project directly.
            get { return m_Materials; }
        }
        #endregion
    }
}
