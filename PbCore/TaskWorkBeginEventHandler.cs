namespace PbCore
{
    /// <summary>
    /// A task command starts its work
    /// </summary>
    public delegate void TaskWorkBeginEventHandler(object sender, TaskWorkBeginEventArgs e);
}
