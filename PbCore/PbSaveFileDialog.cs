/*
 * Shows the Windows Forms save dialog with the caller's title, filter, starting folder and
 * suggested name, and keeps the chosen path for SaveFileName. The class acts as its own
 * IWin32Window, so the raw handle in HWnd becomes the dialog's owner.
 */
using System;
using System.Windows.Forms;

namespace PbCore
{
    /// <summary>
    /// Save file dialog (the twin of PbOpenFileDialog), shown as the Windows save dialog owned by HWnd
    /// </summary>
    class PbSaveFileDialog : ISaveFileDialog, IWin32Window
    {
        #region ISaveFileDialog Members
        /// <summary>
        /// Empty until Show returns OK; a cancelled dialog keeps the earlier value.
        /// </summary>
        private string m_SaveFileName = string.Empty;
        public string SaveFileName
        {
            get { return m_SaveFileName; }
        }

        private string m_DefaultSaveFileName = string.Empty;
        public string DefaultSaveFileName
        {
            set { m_DefaultSaveFileName = value; }
        }

        public string Title { get; set; } = string.Empty;

        public IntPtr HWnd { get; set; } = IntPtr.Zero;

        public string InitialDirectory { get; set; } = string.Empty;

        public string Filter { get; set; } = string.Empty;

        public bool Multiselect { get; set; }

        public VistaFileDialogResualt Show()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Title;
                dialog.Filter = Filter;
                dialog.InitialDirectory = InitialDirectory;
                dialog.FileName = m_DefaultSaveFileName;
                // Passing this makes the window of HWnd the owner; any result other than OK counts
                // as Cancel.
                if (DialogResult.OK != dialog.ShowDialog(this))
                {
                    return VistaFileDialogResualt.Cancel;
                }
                m_SaveFileName = dialog.FileName;
                return VistaFileDialogResualt.OK;
            }
        }
        #endregion

        #region IWin32Window Members
        /// <summary>
        /// Explicit implementation: Handle is reachable only through IWin32Window.
        /// </summary>
        IntPtr IWin32Window.Handle
        {
            get { return HWnd; }
        }
        #endregion
    }
}
