namespace PbCore
{
    /// <summary>
    /// People found in a scene; the tray filter adds the chosen options as bits
    /// </summary>
    public enum PeopleOption : int
    {
        /// <summary>
        /// Nobody
        /// </summary>
        None = 0,

        /// <summary>
        /// One or two people
        /// </summary>
        Couple = 1,

        /// <summary>
        /// Many people
        /// </summary>
        Many = 2
    }
}
