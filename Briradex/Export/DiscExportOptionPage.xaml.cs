namespace Briradex.Export
{
    using System.Windows.Controls;
    using PbCore;

    /// <summary>
    /// Option page of the export to a disc: whether the disc program gets the material files too.
    /// </summary>
    public partial class DiscExportOptionPage : Page, IExportOptionPage
    {
        /// <summary>
        /// Captions come from the string table, so the checkbox text follows the UI language.
        /// </summary>
        public DiscExportOptionPage()
        {
            this.InitializeComponent();
            this.cbxWithMaterials.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_WITH_MATERIALS");
        }

        #region IExportOptionPage
        public void InitExportOptionPage()
        {
            // WithMaterials is an int setting: only 1 ticks the box, and any other value leaves it
            // clear.
            this.cbxWithMaterials.IsChecked = 1 == PBEnvironment.WithMaterials;
        }

        /// <summary>
        /// Keeps the choice.
        /// </summary>
        public bool PrepareExport()
        {
            // IsChecked is a nullable bool, so only a real tick stores 1; clear or indeterminate
            // stores 0. DiscExporter strips the material nodes from the project when this is 0.
            PBEnvironment.WithMaterials = true == this.cbxWithMaterials.IsChecked ? 1 : 0;
            // This page never blocks the export.
            return true;
        }

        /// <summary>
        /// Nothing to warn about: the disc program takes the project as it is.
        /// </summary>
        public void CheckBox3DTo2DWaring()
        {
        }
        #endregion
    }
}
