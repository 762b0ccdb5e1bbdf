namespace Qualeno.DataSource.ProjectData
{
    /// <summary>The clips of the movie, in timeline order</summary>
    public interface ITimeline
    {
        /// <summary>Number of clips</summary>
        int Count { get; }

        /// <summary>The clip at the index</summary>
        ISource this[int index] { get; }

        /// <summary>Length of the movie in milliseconds</summary>
        ulong TimeLength { get; }
    }
}
