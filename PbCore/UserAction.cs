namespace PbCore
{
    /// <summary>
    /// What the user did to the Windows session (UseActionExplainer)
    /// </summary>
    public enum UserAction : int
    {
        /// <summary>
        /// Nothing
        /// </summary>
        None,

        /// <summary>
        /// Switched to another user
        /// </summary>
        WinSwitchUser,

        /// <summary>
        /// Locked the computer
        /// </summary>
        WinLock,

        /// <summary>
        /// Put the computer to sleep
        /// </summary>
        WinSleep
    }
}
