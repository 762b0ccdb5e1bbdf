namespace PbCore
{
    /// <summary>
    /// What a storyboard command does
    /// </summary>
    public enum SourceCommandOption : int
    {
        /// <summary>
        /// Moves a clip to another place (SourceSwitchCommand)
        /// </summary>
        Switch = 0
    }
}
