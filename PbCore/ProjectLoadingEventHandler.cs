namespace PbCore
{
    /// <summary>
    /// A project is being loaded
    /// </summary>
    public delegate void ProjectLoadingEventHandler(ProjectLoadingEventArgs e);
}
