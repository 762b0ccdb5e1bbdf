using System.Collections.Generic;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>The clips of the movie, one after another from the start of the timeline</summary>
    public class Timeline : ITimeline
    {
        #region Fields
        private readonly List<Source> m_Sources = new List<Source>();
        #endregion

        #region ITimeline Members
        public int Count
        {
            get { return m_Sources.Count; }
        }

        public ISource this[int index]
        {
            get { return m_Sources[index]; }
        }
        #endregion

        #region Properties
        /// <summary>Frame where the last clip ends</summary>
        public ulong FrameEnd
        {
            get { return LastRange.FrameBegin + LastRange.FrameDuration; }
        }

        /// <summary>Length of the movie in milliseconds</summary>
        public ulong TimeLength
        {
            get { return LastRange.TimeBegin + LastRange.TimeDuration; }
        }

        /// <summary>Place of the last clip (an empty range when there is none)</summary>
        private IRange LastRange
        {
            // FrameEnd and TimeLength read only the last clip; both are 0 when there are no clips.
            get { return 0 == m_Sources.Count ? new Range() : m_Sources[m_Sources.Count - 1].TimelineRange; }
        }
        #endregion

        #region Methods
        /// <summary>Appends a clip showing the range of the material right after the last clip</summary>
        public Source Add(IMaterial material, IRange activeRange)
        {
            // The new clip starts where the last one ends, in frames and milliseconds. After one
            // clip of 300 frames and 10000 ms, the next starts at frame 300 and 10000 ms.
            Range timelineRange = new Range(FrameEnd, activeRange.FrameDuration, TimeLength, activeRange.TimeDuration);
            Source source = new Source(this, material, activeRange, timelineRange);
            m_Sources.Add(source);
            return source;
        }

        /// <summary>The ranges of every clip showing the material, in timeline order</summary>
        internal RangeCollection GetRangesOf(IMaterial material)
        {
            RangeCollection ranges = new RangeCollection();
            foreach (Source source in m_Sources)
            {
                // Clips count as the same material when the file names match ignoring case, even
                // if the objects differ.
                if (string.Equals(source.Material.Filename, material.Filename, System.StringComparison.OrdinalIgnoreCase))
                {
                    ranges.Add(source.ActiveRange);
                }
            }
            return ranges;
        }
        #endregion
    }
}
