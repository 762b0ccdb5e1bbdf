namespace Qualeno.DataSource.ProjectData
{
    /// <summary>Kind of a melody part of a song (no kind is named by the callers)</summary>
    public enum MelodyTypeEnum : int
    {
    }
}
