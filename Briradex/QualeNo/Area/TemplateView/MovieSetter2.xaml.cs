namespace Briradex.QualeNo.Area.TemplateView
{
    using System.Windows;

    using PbCore;
    using PbResource;

    /// <summary>
    /// The movie settings dialog (BottomArea's settings button): shows MovieConfigureBasePage;
    /// OK tells the changed values, Cancel none.
    /// </summary>
    public partial class MovieSetter2 : Window
    {
        #region Fields

        /// <summary>
        /// The wait cursor key of TemplateAndBGMDlg, under which BottomArea shows the wait cursor while the dialog opens
        /// </summary>
        private const string TMP_KEY = "M_TMP_KEY";

        private MovieConfigureBasePage m_ConfigurePage = new MovieConfigureBasePage();
        private bool m_IsTemplateView = true;
        private bool m_IsAspectOnly16R9 = false;

        #endregion

        #region Constructor

        public MovieSetter2()
        {
            this.InitializeComponent();

            this.Title = StringLoader.GlobalStringLoader.GetString("D_MSET_STR_1");
            this.OKButton.Content = StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_OK");
            this.CancelButton.Content = StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_CANCEL");
            // The page's values are shown in Loaded, not here, because the caller sets
            // IsTemplateView and IsAspectOnly16R9 after construction.
            this.pageFrame.Content = this.m_ConfigurePage;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Opened from the template view (else from the BGM view)
        /// </summary>
        public bool IsTemplateView
        {
            get { return this.m_IsTemplateView; }
            set { this.m_IsTemplateView = value; }
        }

        /// <summary>
        /// Only 16:9 may be chosen (a 3D template)
        /// </summary>
        public bool IsAspectOnly16R9
        {
            get { return this.m_IsAspectOnly16R9; }
            set { this.m_IsAspectOnly16R9 = value; }
        }

        #endregion

        #region Event handlers

        private void MovieSetter2_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses the two properties as set before the window loads; changing them afterwards
            // does not reach the page.
            this.m_ConfigurePage.ShowValues(this.m_IsTemplateView, this.m_IsAspectOnly16R9);

            // Turns off the wait cursor that was started under TMP_KEY while the dialog opened.
            IWndWaitHook waitHook = WndWaitHook.GetWaitHook(TMP_KEY);
            waitHook.IsAwaysWait = false;
            waitHook.ChangeWaitCursor(false);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Values are applied before DialogResult is set, since setting DialogResult closes a
            // dialog window.
            this.m_ConfigurePage.ApplyValues();
            this.DialogResult = true;
        }

        #endregion
    }
}
