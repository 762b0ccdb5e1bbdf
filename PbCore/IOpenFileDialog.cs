namespace PbCore
{
    /// <summary>
    /// IOpenFileDialog
    /// </summary>
    public interface IOpenFileDialog : IVistaFileDialog
    {
        /// <summary>
        /// FileName
        /// </summary>
        MaterialArrayList FileNames
        {
            // FileNames is a read-only MaterialArrayList, not a string array.
            get;
        }
    }
}
