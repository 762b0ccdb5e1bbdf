using System.Windows;
using PbCore;

namespace Briradex.QualeNo.Dialog
{
    /// <summary>
    /// The settings of the preview kept by PBEnvironment (through PbProjectMgr, which caches them): start in full
    /// screen, 3D movies in 3D full screen or in 2D, and the exit information of the 3D full screen.
    /// </summary>
    public partial class OptionWindow : Window
    {
        #region Fields
        private bool m_IsFullScreen;
        private bool m_Is3DFullScreen;
        #endregion

        #region Constructor
        public OptionWindow()
        {
            InitializeComponent();
            // The starting values are kept so that OK writes back only the preview methods that
            // changed.
            m_IsFullScreen = (Preview2DMethodEnum.FullScreenPreview == PbProjectMgr.Preview2DMethod);
            m_Is3DFullScreen = (Preview3DMethodEnum.Preview3DFullScreen == PbProjectMgr.Preview3DMethod);
            this.fullScreenCheck.IsChecked = m_IsFullScreen;
            this.preview3DCheck.IsChecked = m_Is3DFullScreen;
            this.exitInfoCheck.IsChecked = PbProjectMgr.Show3DExitInfo;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Keeps the changed settings
        /// </summary>
        private void OnClickOK(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and null (indeterminate) counts as unchecked.
            bool isFullScreen = (true == this.fullScreenCheck.IsChecked);
            if (isFullScreen != m_IsFullScreen)
            {
                // This runs only when the box changed, so an unchanged setting is never rewritten.
                PbProjectMgr.Preview2DMethod = isFullScreen ? Preview2DMethodEnum.FullScreenPreview : Preview2DMethodEnum.WindowPreview;
            }

            bool is3DFullScreen = (true == this.preview3DCheck.IsChecked);
            if (is3DFullScreen != m_Is3DFullScreen)
            {
                PbProjectMgr.Preview3DMethod = is3DFullScreen ? Preview3DMethodEnum.Preview3DFullScreen : Preview3DMethodEnum.Preview2D;
            }

            // The exit-info setting is written on every OK, changed or not.
            PbProjectMgr.Show3DExitInfo = (true == this.exitInfoCheck.IsChecked);
            // Setting DialogResult closes a window shown with ShowDialog.
            this.DialogResult = true;
        }
        #endregion
    }
}
