using System.Collections.ObjectModel;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>The ranges of one material that the timeline uses (ISource.TotalRangeList), indexed by uint as the callers do</summary>
    public class RangeCollection : Collection<IRange>
    {
        public IRange this[uint index]
        {
            // An index above int.MaxValue casts to a negative int and throws.
            get { return this[(int)index]; }
        }
    }
}
