namespace PbCore
{
    /// <summary>
    /// Which window of the preview operator a player shows
    /// </summary>
    public enum PlayerWindType : int
    {
        /// <summary>
        /// The preview dialog (IPreviewOperator.Window)
        /// </summary>
        M_PREV,

        /// <summary>
        /// The storyboard dialog (IPreviewOperator.Window1)
        /// </summary>
        D_TLINE,

        /// <summary>
        /// Same as D_TLINE
        /// </summary>
        TLineDialog = D_TLINE,

        /// <summary>
        /// The title text dialog (IPreviewOperator.Window2)
        /// </summary>
        D_TXT
    }
}
