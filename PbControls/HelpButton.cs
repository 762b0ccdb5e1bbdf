using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using PbCore;

namespace PbControls
{
    /// <summary>
    /// Help button: a click, or F1 in the caller window while IsShortKeyabled,
    /// opens the program's help at HTMLHelpContextID for the caller window.
    /// With no context set (IDH_UNSET) the button only raises Click.
    /// </summary>
    public class HelpButton : Button
    {
        #region Fields

        private const string HELP_MARK = "?";

        private HTMLHelpContextID m_HTMLHelpContextID = HTMLHelpContextID.IDH_UNSET;

        private Window m_Caller = null;

        private bool m_IsShortKeyabled = true;

        #endregion

        #region Constructor

        public HelpButton()
        {
            this.Content = HELP_MARK;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The help page the button opens.
        /// </summary>
        public HTMLHelpContextID HTMLHelpContextID
        {
            get { return m_HTMLHelpContextID; }
            set { m_HTMLHelpContextID = value; }
        }

        /// <summary>
        /// The window the help is opened for; F1 is taken from it.
        /// </summary>
        public Window Caller
        {
            get
            {
                return m_Caller;
            }
            set
            {
                if (null != m_Caller)
                {
                    m_Caller.PreviewKeyDown -= Caller_PreviewKeyDown;
                }
                m_Caller = value;
                if (null != m_Caller)
                {
                    m_Caller.PreviewKeyDown += Caller_PreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// Whether F1 in the caller window opens the help.
        /// </summary>
        public bool IsShortKeyabled
        {
            get { return m_IsShortKeyabled; }
            set { m_IsShortKeyabled = value; }
        }

        #endregion

        #region Methods

        protected override void OnClick()
        {
            base.OnClick();
            ShowHelp();
        }

        private void Caller_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_IsShortKeyabled && Key.F1 == e.Key)
            {
                ShowHelp();
                e.Handled = true;
            }
        }

        private void ShowHelp()
        {
            if (HTMLHelpContextID.IDH_UNSET == m_HTMLHelpContextID)
            {
                return;
            }
            ICHMHelp help = CHMHelpManager.GetVMStoryHelpCHM();
            if (null != help)
            {
                help.CallerHwnd = (null != m_Caller) ? new WindowInteropHelper(m_Caller).Handle : IntPtr.Zero;
                help.ContextID = m_HTMLHelpContextID;
                help.Show();
            }
        }

        #endregion
    }
}
