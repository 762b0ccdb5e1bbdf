namespace PbCore
{
    /// <summary>
    /// State of a task command
    /// </summary>
    public enum TaskCommandStatus : int
    {
        /// <summary>
        /// Not running
        /// </summary>
        Init,

        /// <summary>
        /// Running on a work thread
        /// </summary>
        Runing
    }
}
