namespace PbCore
{
    /// <summary>
    /// State of the Samurai content analysis of a material, as the tray shows it
    /// </summary>
    public enum SamuraiStatus : int
    {
        /// <summary>
        /// Not looked at yet
        /// </summary>
        NotCheck = 0,

        /// <summary>
        /// Known to the analysis, not analysed yet
        /// </summary>
        WaitingForAnalysis,

        /// <summary>
        /// The analysis holds no information on it
        /// </summary>
        InfoNotAnalysis,

        /// <summary>
        /// Not in the analysis database
        /// </summary>
        InfoNotInDB,

        /// <summary>
        /// Analysed
        /// </summary>
        FinishedAnalysis
    }
}
