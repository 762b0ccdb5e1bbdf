/*
 * Builds a WinForms dialog laid out like the system message box. A two-column table holds the icon
 * at the left and the text at the right in row 0, an optional control from AddOption in row 1, and
 * a right-to-left button row spanning both columns in row 2. The constructor picks the buttons
 * from MessageBoxButtons, labels them through the string loader and marks the default and cancel
 * buttons. ShowOver then shows the box modally, owned by a WPF window through its Win32 handle
 * when one is given. Derived boxes call AddOption before showing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Interop;
using PbResource;

namespace PbCore
{
    /// <summary>
    /// A message box shown over a WPF window: icon, text and buttons as in the system message box.
    /// </summary>
    public class CustomMessageBox : Form
    {
        #region Members
        private readonly TableLayoutPanel m_Layout = new TableLayoutPanel();
        #endregion

        #region Constructor
        protected CustomMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // GrowAndShrink lets the form fit the layout, so its size follows the text and the
            // buttons.
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            m_Layout.AutoSize = true;
            m_Layout.ColumnCount = 2;
            m_Layout.Padding = new Padding(12);
            this.Controls.Add(m_Layout);

            Icon image = GetIcon(icon);
            if (image != null)
            {
                m_Layout.Controls.Add(new PictureBox { Image = image.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
            }
            // A maximum width of 420 with height 0 wraps long text at 420 pixels while the label
            // still grows in height.
            m_Layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(8, 8, 3, 16) }, 1, 0);

            FlowLayoutPanel buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            DialogResult[] results = GetResults(buttons);
            // With right-to-left flow the first button added sits rightmost. Adding from the last
            // result back to the first gives "Yes No Cancel" read left to right.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button { Text = GetButtonText(results[i]), DialogResult = results[i], AutoSize = true };
                buttonPanel.Controls.Add(button);
                // Button1, Button2 and Button3 are 0, 0x100 and 0x200, so shifting by 8 gives
                // index 0, 1 or 2. For example, Button2 gives 256 >> 8 = 1, which is No for YesNo.
                // An index past the last button matches none, and then no default is set.
                if (i == (int)defaultButton >> 8)
                {
                    this.AcceptButton = button;
                    // AcceptButton makes Enter press this button, and ActiveControl gives it focus
                    // when the box opens.
                    this.ActiveControl = button;
                }
                // Escape is bound to Cancel, or to the lone OK button. YesNo therefore has no
                // Escape button.
                if (results[i] == DialogResult.Cancel || results.Length == 1)
                {
                    this.CancelButton = button;
                }
            }
            // Row 2 spanning both columns puts the buttons below the icon and the text, leaving
            // row 1 free for AddOption.
            m_Layout.Controls.Add(buttonPanel, 0, 2);
            m_Layout.SetColumnSpan(buttonPanel, 2);
        }
        #endregion

        #region Public Static
        /// <summary>
        /// Shows the box over the window (centred on the screen when there is none) and answers the button chosen.
        /// </summary>
        public static DialogResult ShowCustomMessageBox(System.Windows.Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The form is disposed after ShowDialog returns. The result is already taken by then.
            using (CustomMessageBox box = new CustomMessageBox(text, caption, buttons, icon, defaultButton))
            {
                return box.ShowOver(owner);
            }
        }
        #endregion

        #region Protected
        /// <summary>
        /// Puts a control (such as a tick box) between the text and the buttons.
        /// </summary>
        protected void AddOption(Control option)
        {
            // Column 1 aligns the option under the text rather than under the icon.
            m_Layout.Controls.Add(option, 1, 1);
        }

        /// <summary>
        /// Shows the box modal over the window.
        /// </summary>
        protected DialogResult ShowOver(System.Windows.Window owner)
        {
            if (owner == null)
            {
                this.StartPosition = FormStartPosition.CenterScreen;
                return this.ShowDialog();
            }

            // CenterParent centres the box on the owner passed to ShowDialog below.
            this.StartPosition = FormStartPosition.CenterParent;
            NativeWindow ownerWindow = new NativeWindow();
            // The NativeWindow wraps the WPF window's HWND so it can serve as the IWin32Window
            // owner, keeping the box above that window.
            ownerWindow.AssignHandle(new WindowInteropHelper(owner).Handle);
            try
            {
                return this.ShowDialog(ownerWindow);
            }
            finally
            {
                // ReleaseHandle detaches the wrapper without destroying the WPF window. The
                // finally block runs it even when ShowDialog throws.
                ownerWindow.ReleaseHandle();
            }
        }
        #endregion

        #region Private
        private static DialogResult[] GetResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                // Any other value, such as OK, RetryCancel or AbortRetryIgnore, gives a single OK
                // button.
                default:
                    return new DialogResult[] { DialogResult.OK };
            }
        }

        private static string GetButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Yes:
                    return StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_YES");
                case DialogResult.No:
                    return StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_NO");
                case DialogResult.Cancel:
                    return StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_CANCEL");
                // Only OK comes here from GetResults.
                default:
                    return StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_OK");
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return SystemIcons.Hand;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Asterisk;
                // Error, Warning and Information share their values with Hand, Exclamation and
                // Asterisk, so they are matched above. None gives null, so no picture is added and
                // column 0 stays empty.
                default:
                    return null;
            }
        }
        #endregion
    }
}
