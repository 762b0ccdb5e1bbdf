namespace PbCore
{
    /// <summary>
    /// ISaveFileDialog
    /// </summary>
    public interface ISaveFileDialog : IVistaFileDialog
    {
        /// <summary>
        /// ファイル保存PATH
        /// </summary>
        string SaveFileName
        {
            get;
        }

        /// <summary>
        /// デフォルトファイル名
        /// </summary>
        string DefaultSaveFileName
        {
            // This property is write-only. Read the chosen path back from SaveFileName.
            set;
        }
    }
}
