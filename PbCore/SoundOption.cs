namespace PbCore
{
    /// <summary>
    /// Voices found in a scene; the tray filter adds the chosen options as bits
    /// </summary>
    public enum SoundOption : int
    {
        /// <summary>
        /// No voice
        /// </summary>
        None = 0,

        /// <summary>
        /// Talking
        /// </summary>
        Talking = 1,

        /// <summary>
        /// Laughter
        /// </summary>
        Laughing = 2
    }
}
