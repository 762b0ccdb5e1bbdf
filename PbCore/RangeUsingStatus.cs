namespace PbCore
{
    /// <summary>
    /// Use of a part of a clip's material in the range bar
    /// </summary>
    public enum RangeUsingStatus : int
    {
        /// <summary>
        /// Not used by the timeline
        /// </summary>
        NotUsing,

        /// <summary>
        /// Used by the current clip
        /// </summary>
        CurrentHole,

        /// <summary>
        /// Used by another clip
        /// </summary>
        OtherHole
    }
}
