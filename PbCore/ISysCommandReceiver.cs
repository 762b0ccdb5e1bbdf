namespace PbCore
{
    /// <summary>
    /// ISysCommandReceiver
    /// </summary>
    public interface ISysCommandReceiver
    {
        /// <summary>
        /// Command
        /// </summary>
        SysCommands Command
        {
            // Command has a setter, and this interface does not tie setting it to raising
            // SysCommandSended.
            get;
            set;
        }

        /// <summary>
        /// システムコマンド送信イベント
        /// </summary>
        event SysCommandSendedEventHandler SysCommandSended;

        /// <summary>
        /// Relase
        /// </summary>
        void Relase();
    }
}
