namespace PbCore
{
    /// <summary>
    /// Direction in which an IMusicRecentFileReader reads (no file names a member)
    /// </summary>
    public enum ReadDirection : int
    {
    }
}
