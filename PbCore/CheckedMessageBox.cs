using System.Windows.Forms;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// A message box with a "do not show this message again" tick (PbMessageBox keeps the tick as a bit of
    /// PBEnvironment.HiddenMessage).
    /// </summary>
    public class CheckedMessageBox : CustomMessageBox
    {
        #region Members
        /// <summary>
        /// The tick box is read back after the dialog closes, so it is kept as a field rather than
        /// a local.
        /// </summary>
        private readonly CheckBox m_CheckBox = new CheckBox();
        #endregion

        #region Constructor
        private CheckedMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            : base(text, caption, buttons, icon, defaultButton)
        {
            m_CheckBox.Text = StringLoader.GlobalStringLoader.GetString("PB_CMMN_DONT_SHOW_AGAIN");
            m_CheckBox.AutoSize = true;
            // AddOption puts the tick in column 1, row 1, between the text and the buttons.
            AddOption(m_CheckBox);
        }
        #endregion

        #region Public Static
        /// <summary>
        /// Shows the box over the window; answers the button chosen and whether the tick was set.
        /// </summary>
        public static DialogResult ShowCheckedMessageBox(System.Windows.Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, out bool isChecked)
        {
            using (CheckedMessageBox box = new CheckedMessageBox(text, caption, buttons, icon, defaultButton))
            {
                DialogResult result = box.ShowOver(owner);
                // The tick is read inside the using block, before the box is disposed.
                isChecked = box.m_CheckBox.Checked;
                return result;
            }
        }

        /// <summary>
        /// Shows the box without an owner window.
        /// </summary>
        public static DialogResult ShowCheckedMessageBox(string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, out bool isChecked)
        {
            // A null owner makes ShowOver centre the box on the screen and show it without an
            // owner.
            return ShowCheckedMessageBox(null, text, caption, buttons, icon, defaultButton, out isChecked);
        }

        /// <summary>
        /// Shows a notice with the tick; its OK answers Yes, the answer under which the callers keep the tick
        /// (and the one they give while the notice is hidden).
        /// </summary>
        public static DialogResult ShowCheckedOKMessageBox(System.Windows.Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, out bool isChecked)
        {
            DialogResult result = ShowCheckedMessageBox(owner, text, caption, buttons, icon, defaultButton, out isChecked);
            // Only OK becomes Yes. Other answers pass through unchanged: with OKCancel, Cancel
            // stays Cancel.
            return (result == DialogResult.OK) ? DialogResult.Yes : result;
        }

        /// <summary>
        /// Shows a warning notice with its icon and the tick; as ShowCheckedOKMessageBox.
        /// </summary>
        public static DialogResult ShowCheckedIconMessageBox(System.Windows.Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, out bool isChecked)
        {
            // Forwards the given icon unchanged; no warning icon is forced here.
            return ShowCheckedOKMessageBox(owner, text, caption, buttons, icon, defaultButton, out isChecked);
        }
        #endregion
    }
}
