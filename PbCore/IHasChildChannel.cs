namespace PbCore
{
    /// <summary>
    /// IHasChildChannel
    /// </summary>
    public interface IHasChildChannel
    {
        /// <summary>
        /// ChannelAdvanceList
        /// </summary>
        ChannelAdvanceList Children
        {
            // Read-only, so the list reference cannot be replaced through this interface.
            get;
        }
    }
}
