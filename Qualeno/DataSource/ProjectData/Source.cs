/*
 * Ties one material to two ranges: the part of the material it plays and the place it takes on the
 * timeline. The range objects are fixed at construction, though their values can still change
 * through the IRange setters, while the material can be swapped. The total range list is not
 * stored but rebuilt from the owning timeline on each read.
 */
using Qualeno.DataSource.TemplateData;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>One clip of the timeline</summary>
    public class Source : ISource
    {
        #region Fields
        /// <summary>
        /// The owning timeline, needed to rebuild TotalRangeList; only code in the assembly, such
        /// as Timeline.Add, can create a Source through the internal constructor.
        /// </summary>
        private readonly Timeline m_Timeline;
        private IMaterial m_Material;
        private readonly IRange m_ActiveRange;
        private readonly IRange m_TimelineRange;
        private ITitle m_Title;
        #endregion

        #region Constructor
        internal Source(Timeline timeline, IMaterial material, IRange activeRange, IRange timelineRange)
        {
            m_Timeline = timeline;
            m_Material = material;
            m_ActiveRange = activeRange;
            m_TimelineRange = timelineRange;
        }
        #endregion

        #region ISource Members
        /// <summary>The material the clip shows; setting it makes the clip show another material</summary>
        public IMaterial Material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public string VedioFile
        {
            get { return m_Material.Filename; }
        }

        public IRange ActiveRange
        {
            get { return m_ActiveRange; }
        }

        public IRange TimelineRange
        {
            get { return m_TimelineRange; }
        }

        public RangeCollection TotalRangeList
        {
            // Built afresh on each read: with three clips of which two share this material's file
            // name, ignoring case, it holds those two active ranges in timeline order.
            get { return m_Timeline.GetRangesOf(m_Material); }
        }

        public uint TotalRangeNum
        {
            get { return (uint)TotalRangeList.Count; }
        }

        public int ActiveRangeIndex
        {
            // Searches a freshly built list for this clip's own range by Equals, which for Range
            // is reference identity; IndexOf gives -1 when the list does not hold it.
            get { return TotalRangeList.IndexOf(m_ActiveRange); }
        }

        public ITitle Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }
        #endregion
    }
}
