namespace PbCore
{
    /// <summary>
    /// A new project is about to be created
    /// </summary>
    public delegate void ProjectCreatingEventHandler(ProjectCreatingEventArgs e);
}
