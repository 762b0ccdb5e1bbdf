namespace PbCore
{
    /// <summary>
    /// The project was saved
    /// </summary>
    public delegate void SaveProjectEventHandler(SaveProjectEventArgs e);
}
