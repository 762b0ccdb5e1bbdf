namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A melody part of a song</summary>
    public interface IMelody
    {
        /// <summary>Kind of the part</summary>
        MelodyTypeEnum Type { get; }

        /// <summary>Where the part begins</summary>
        ulong BeginPoint { get; }
    }
}
