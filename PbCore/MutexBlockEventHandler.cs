namespace PbCore
{
    /// <summary>
    /// A task waits, or waited, for a named mutex
    /// </summary>
    public delegate void MutexBlockEventHandler(object sender, MutexBlockedEventArgs e);
}
