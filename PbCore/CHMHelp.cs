using System;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// A compiled HTML help file (.chm), shown at a context through the HTML Help viewer.
    /// </summary>
    public class CHMHelp : ICHMHelp
    {
        #region Fields

        private String m_FileName;

        /// <summary>
        /// Zero means the viewer has no owner window.
        /// </summary>
        private IntPtr m_CallerHwnd = IntPtr.Zero;

        /// <summary>
        /// Until ContextID is set, Show passes IDH_UNSET as the context.
        /// </summary>
        private HTMLHelpContextID m_ContextID = HTMLHelpContextID.IDH_UNSET;

        #endregion

        #region Constructor

        /// <summary>
        /// CHMHelp
        /// </summary>
        /// <param name="fileName">full path of the help file</param>
        public CHMHelp(String fileName)
        {
            m_FileName = fileName;
        }

        #endregion

        #region ICHMHelp

        /// <summary>
        /// FileName
        /// </summary>
        public String FileName
        {
            get { return m_FileName; }
        }

        /// <summary>
        /// CallerHwnd: the window that owns the help viewer
        /// </summary>
        public IntPtr CallerHwnd
        {
            get { return m_CallerHwnd; }
            set { m_CallerHwnd = value; }
        }

        /// <summary>
        /// ContextID: the page to show
        /// </summary>
        public HTMLHelpContextID ContextID
        {
            get { return m_ContextID; }
            set { m_ContextID = value; }
        }

        /// <summary>
        /// Show the page of ContextID
        /// </summary>
        public void Show()
        {
            // HH_HELP_CONTEXT takes the context number in dwData. The returned viewer handle is
            // not used.
            HtmlHelp(m_CallerHwnd, m_FileName, HTMLHelpCommand.HH_HELP_CONTEXT, new IntPtr((int)m_ContextID));
        }

        #endregion

        #region Native

        /// <summary>
        /// The W entry point takes UTF-16 strings, which CharSet.Unicode marshals.
        /// </summary>
        [DllImport("hhctrl.ocx", CharSet = CharSet.Unicode, EntryPoint = "HtmlHelpW")]
        private static extern IntPtr HtmlHelp(IntPtr hwndCaller, String pszFile, HTMLHelpCommand uCommand, IntPtr dwData);

        #endregion
    }
}
