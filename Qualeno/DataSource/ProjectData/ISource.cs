using Qualeno.DataSource.TemplateData;

namespace Qualeno.DataSource.ProjectData
{
    /// <summary>One clip of the timeline: a range of a material, its place on the timeline and its title</summary>
    public interface ISource
    {
        /// <summary>The material the clip shows</summary>
        IMaterial Material { get; }

        /// <summary>Path of the material's file</summary>
        string VedioFile { get; }

        /// <summary>The part of the material the clip shows</summary>
        IRange ActiveRange { get; }

        /// <summary>Place of the clip on the timeline</summary>
        IRange TimelineRange { get; }

        /// <summary>Every range of the same material used on the timeline, in timeline order</summary>
        RangeCollection TotalRangeList { get; }

        /// <summary>Number of ranges in TotalRangeList</summary>
        uint TotalRangeNum { get; }

        /// <summary>Index of ActiveRange in TotalRangeList</summary>
        int ActiveRangeIndex { get; }

        /// <summary>Title (comment) shown over the clip</summary>
        ITitle Title { get; }
    }
}
