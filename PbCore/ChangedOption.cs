namespace PbCore
{
    /// <summary>
    /// Direction in which the current material changed
    /// </summary>
    public enum ChangedOption : int
    {
        /// <summary>
        /// To the next material
        /// </summary>
        Next,

        /// <summary>
        /// To the previous material
        /// </summary>
        Prev
    }
}
