namespace PbCore
{
    /// <summary>
    /// Order of task commands in a queue
    /// </summary>
    public interface ITaskPriorityComparer
    {
        /// <summary>
        /// Greater than 0 when x runs after y
        /// </summary>
        int Compare(ITaskCommand x, ITaskCommand y);
    }
}
