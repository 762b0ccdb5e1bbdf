namespace PbCore
{
    /// <summary>
    /// What happened to a task waiting for a named mutex
    /// </summary>
    public enum MutexBlockedOption : int
    {
        /// <summary>
        /// The mutex is held by another: the task waits
        /// </summary>
        Blocked,

        /// <summary>
        /// The task got the mutex after waiting and released it
        /// </summary>
        Release
    }
}
