/*
 * Message-box owner that is itself a WinForms IWin32Window and also exposes a Windows Forms owner
 * and a WPF Window, so either UI stack can parent it.
 */
#region Using Directives

using System.Windows;
using System.Windows.Forms;

#endregion


namespace PbCore
{
    /// <summary>
    /// IMessageBoxParent
    /// </summary>
    public interface IMessageBoxParent : IWin32Window
    {
        /// <summary>
        /// メッセージボックスの親関数(フォーム)
        /// </summary>
        IWin32Window WinForm
        {
            get;
        }

        /// <summary>
        /// メッセージボックスの親関数(WINDOW)
        /// </summary>
        Window WPFWindow
        {
            get;
        }
    }
}
