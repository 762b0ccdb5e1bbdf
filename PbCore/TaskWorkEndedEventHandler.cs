namespace PbCore
{
    /// <summary>
    /// A task command ended its work
    /// </summary>
    public delegate void TaskWorkEndedEventHandler(object sender, TaskWorkEndedEventArgs e);
}
