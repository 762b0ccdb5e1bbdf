namespace PbAreas
{
    /// <summary>
    /// The status a main window is opened with (no file names a member)
    /// </summary>
    public enum StatusChangedType
    {
    }
}
