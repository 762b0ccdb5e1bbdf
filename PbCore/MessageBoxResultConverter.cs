/*
 * Maps a Windows Forms DialogResult to the WPF MessageBoxResult of the same name.
 */
using System.Windows;
using WinForms = System.Windows.Forms;

namespace PbCore
{
    /// <summary>
    /// Win32 MessageBox と WPF MessageBox の違いを吸収する。
    /// </summary>
    public class MessageBoxResultConverter
    {
        /// <summary>
        /// Only Cancel, No, None, OK and Yes are mapped; any other value, such as Abort, Retry or
        /// Ignore, stays at the initial None.
        /// </summary>
        public MessageBoxResult ConverteForm(WinForms.DialogResult result)
        {
            MessageBoxResult mbResult = MessageBoxResult.None;
            switch (result)
            {
                case WinForms.DialogResult.Cancel:
                    mbResult = MessageBoxResult.Cancel;
                    break;
                case WinForms.DialogResult.No:
                    mbResult = MessageBoxResult.No;
                    break;
                case WinForms.DialogResult.None:
                    mbResult = MessageBoxResult.None;
                    break;
                case WinForms.DialogResult.OK:
                    mbResult = MessageBoxResult.OK;
                    break;
                case WinForms.DialogResult.Yes:
                    mbResult = MessageBoxResult.Yes;
                    break;
            }
            return mbResult;
        }
    }
}
