namespace Briradex.Export
{
    using System.Windows.Controls;
    using PbCore;

    /// <summary>
    /// Option page of the file export: the use of the file (HD, SD, web) and, for a 3D template, writing it as 2D.
    /// The file itself is set in FileExportDetailSettingsDlg.
    /// </summary>
    public partial class FileExportOptionPage : Page, IExportOptionPage
    {
        public FileExportOptionPage()
        {
            this.InitializeComponent();
            this.rdoHD.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_FILE_HD");
            this.rdoSD.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_FILE_SD");
            this.rdoWEB.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_FILE_WEB");
            this.cbx3Dto2D.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_3D_TO_2D");
        }

        #region IExportOptionPage
        /// <summary>
        /// Shows the use chosen last time and the 3D-to-2D choice (only a 3D template has one).
        /// </summary>
        public void InitExportOptionPage()
        {
            // Any stored value other than SD or WEB, including one outside the enum, selects HD.
            switch ((MovieOutputFor)PbExportManager.MovieUseFor)
            {
                case MovieOutputFor.MOVEUSEFOR_SD:
                    this.rdoSD.IsChecked = true;
                    break;
                case MovieOutputFor.MOVEUSEFOR_WEB:
                    this.rdoWEB.IsChecked = true;
                    break;
                default:
                    this.rdoHD.IsChecked = true;
                    break;
            }

            this.cbx3Dto2D.IsEnabled = PbProjectMgr.IsCurrent3DTemplate;
            // For a template that is not 3D the box stays unchecked whatever was stored, so
            // PrepareExport then stores false.
            this.cbx3Dto2D.IsChecked = PbProjectMgr.IsCurrent3DTemplate && PbProjectMgr.Is3DTo2DCheckBoxChecked;
        }

        /// <summary>
        /// Keeps the choices.
        /// </summary>
        public bool PrepareExport()
        {
            MovieOutputFor useFor = MovieOutputFor.MOVEUSEFOR_HD;
            // IsChecked is a nullable bool; comparing with true counts null as unchecked. If
            // neither SD nor WEB is checked, HD is kept.
            if (true == this.rdoSD.IsChecked)
            {
                useFor = MovieOutputFor.MOVEUSEFOR_SD;
            }
            else if (true == this.rdoWEB.IsChecked)
            {
                useFor = MovieOutputFor.MOVEUSEFOR_WEB;
            }

            PbExportManager.MovieUseFor = (int)useFor;
            PbProjectMgr.Is3DTo2DCheckBoxChecked = true == this.cbx3Dto2D.IsChecked;
            return true;
        }

        /// <summary>
        /// Nothing to warn about: FileExportDetailSettingsDlg offers the 3D (MVC) file only when 3D-to-2D is not chosen.
        /// </summary>
        public void CheckBox3DTo2DWaring()
        {
        }
        #endregion
    }
}
