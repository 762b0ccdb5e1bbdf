/*
 * Shows a choice of export kind and the option page of that kind, and keeps the kind only when the
 * user confirms. The constructor enables the web and disc choices by asking each exporter whether
 * it is available, then checks the kind stored last time, or the file kind if that one is
 * disabled. OnKindChecked maps the checked button to a kind, builds that kind's page on first use
 * and shows it. OnOK has that page store its own choices, saves the kind in
 * PbExportManager.CurrentExportType, sets IsOK and closes.
 */
namespace Briradex.Export
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// The export dialog of the preview: the kind of export (file, web service, disc) and the option page of that kind.
    /// On OK the kind is kept in PbExportManager.CurrentExportType and IsOK is true.
    /// </summary>
    public partial class MovieExportOptionDlg : Window
    {
        #region Fields
        /// <summary>
        /// Each page is built and initialized once per dialog, so switching kinds and back keeps
        /// the edits made on it.
        /// </summary>
        private readonly Dictionary<ExportOptionType, IExportOptionPage> m_Pages = new Dictionary<ExportOptionType, IExportOptionPage>();
        /// <summary>
        /// Overwritten as soon as the constructor checks a button, which runs OnKindChecked.
        /// </summary>
        private ExportOptionType m_SelectedType = ExportOptionType.EotExportFile;
        private bool m_IsOK;
        #endregion

        #region Constructor
        /// <summary>
        /// Shows the kind chosen last time; the web service only when one takes videos, the disc only when the disc program is installed.
        /// </summary>
        public MovieExportOptionDlg()
        {
            this.InitializeComponent();
            this.Title = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_TITLE");
            this.rdoFile.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_TO_FILE");
            this.rdoWeb.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_TO_WEB");
            this.rdoDisc.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_TO_DISC");
            this.btnOK.Content = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_OK");
            this.btnCancel.Content = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_CANCEL");

            // The exporters are created only to ask IsAvailable and are not kept.
            this.rdoWeb.IsEnabled = new WebUploadExporter().IsAvailable();
            this.rdoDisc.IsEnabled = new DiscExporter().IsAvailable();
            // For example, if the last kind was disc but the disc exporter is not available, the
            // file button is checked instead.
            switch (PbExportManager.CurrentExportType)
            {
                case ExportOptionType.EotWebUpload:
                    if (this.rdoWeb.IsEnabled)
                    {
                        this.rdoWeb.IsChecked = true;
                    }
                    else
                    {
                        this.rdoFile.IsChecked = true;
                    }

                    break;
                case ExportOptionType.EotExportToDisc:
                    (this.rdoDisc.IsEnabled ? this.rdoDisc : this.rdoFile).IsChecked = true;
                    break;
                default:
                    this.rdoFile.IsChecked = true;
                    break;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when the dialog was closed with OK.
        /// </summary>
        public bool IsOK
        {
            get { return m_IsOK; }
        }
        #endregion

        #region Event handlers
        private void OnKindChecked(object sender, RoutedEventArgs e)
        {
            if (sender == this.rdoWeb)
            {
                m_SelectedType = ExportOptionType.EotWebUpload;
            }
            else if (sender == this.rdoDisc)
            {
                m_SelectedType = ExportOptionType.EotExportToDisc;
            }
            else
            {
                m_SelectedType = ExportOptionType.EotExportFile;
            }

            IExportOptionPage page;
            // InitExportOptionPage runs only when the page is created, not each time it is shown
            // again.
            if (!m_Pages.TryGetValue(m_SelectedType, out page))
            {
                page = ExportOptionPageFactory.GetExportOptionPage(m_SelectedType);
                page.InitExportOptionPage();
                m_Pages.Add(m_SelectedType, page);
            }

            this.fraOption.Navigate(page);
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            // If the page returns false, the dialog stays open and the stored kind is unchanged.
            if (m_Pages[m_SelectedType].PrepareExport())
            {
                // The kind is stored only on OK, so closing another way leaves the previous kind
                // in place.
                PbExportManager.CurrentExportType = m_SelectedType;
                m_IsOK = true;
                this.Close();
            }
        }
        #endregion
    }
}
