namespace PbCore
{
    /// <summary>
    /// Result of binding a player to the preview operator's window
    /// </summary>
    public enum BindingType : int
    {
        /// <summary>
        /// Nothing done yet
        /// </summary>
        None,

        /// <summary>
        /// The preview operator was created for this binding
        /// </summary>
        NotExist,

        /// <summary>
        /// The existing preview operator was bound
        /// </summary>
        AlreadyExist,

        /// <summary>
        /// No preview operator could be bound
        /// </summary>
        Error
    }
}
