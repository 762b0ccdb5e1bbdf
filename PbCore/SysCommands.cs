namespace PbCore
{
    /// <summary>
    /// System command of an ISysCommandReceiver (no file names a member)
    /// </summary>
    public enum SysCommands : int
    {
    }
}
