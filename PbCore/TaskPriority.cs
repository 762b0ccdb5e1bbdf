namespace PbCore
{
    /// <summary>
    /// Priority of a task command in the queue of ThreadTaskManager
    /// </summary>
    public enum TaskPriority : int
    {
        /// <summary>
        /// Normal
        /// </summary>
        Normal
    }
}
