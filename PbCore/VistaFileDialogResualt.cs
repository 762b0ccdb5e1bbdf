namespace PbCore
{
    /// <summary>
    /// Answer of an open or save file dialog
    /// </summary>
    public enum VistaFileDialogResualt : int
    {
        /// <summary>
        /// A file was chosen
        /// </summary>
        OK,

        /// <summary>
        /// The dialog was closed without a file
        /// </summary>
        Cancel
    }
}
