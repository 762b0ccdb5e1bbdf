namespace PbCore
{
    /// <summary>
    /// A user action (switch user, lock, sleep) started or ended
    /// </summary>
    internal delegate void UserActionExplainedEventHandler(object sender, UserActionExplainedEventArgs e);
}
