namespace PbCore
{
    /// <summary>
    /// Direction in which the extended parts of a video are listed
    /// </summary>
    public enum AnimationEnumerableDirection : int
    {
        /// <summary>
        /// From the head to the last part
        /// </summary>
        Forward,

        /// <summary>
        /// From the last part back to the head
        /// </summary>
        Backward
    }
}
