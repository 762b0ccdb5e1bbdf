namespace Briradex.Export
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Part of FileExportDetailSettingsDlg: whether the file registered in Sony PMB gets the labels chosen there
    /// (PBEnvironment.CheckedLabelsGUID). Hidden when PMB is not installed.
    /// </summary>
    public partial class PMBLabelArea : UserControl
    {
        public PMBLabelArea()
        {
            this.InitializeComponent();
            this.cbxWithLabels.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_OPTF_PMB_LABELS");
            if (!PbExportManager.IsPMBInstalled)
            {
                // When collapsed, the control is still initialised, and PMBLabelSave still writes
                // WithLabels.
                this.Visibility = Visibility.Collapsed;
            }

            // Any nonzero stored value counts as checked.
            this.cbxWithLabels.IsChecked = 0 != PbExportManager.WithLabels;
        }

        /// <summary>
        /// Keeps the choice.
        /// </summary>
        /// <returns>True: the dialog may close</returns>
        public bool PMBLabelSave()
        {
            // IsChecked is bool?, so an unchecked or indeterminate box stores 0.
            PbExportManager.WithLabels = true == this.cbxWithLabels.IsChecked ? 1 : 0;
            return true;
        }
    }
}
