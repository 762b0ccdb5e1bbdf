using System.Windows.Controls;
using System.Windows.Media;

namespace Qualeno.DataSource.PreviewData
{
    /// <summary>
    /// The surface a preview shows its frames on. The frames are not decoded (the engine is not part of the
    /// program), so the surface stays black.
    /// </summary>
    public class PreviewWindow : Border
    {
        #region Fields
        /// <summary>
        /// NaN is Auto in WPF, so a fixed-size surface sizes to its layout until both WindowWidth
        /// and WindowHeight are set.
        /// </summary>
        private double m_WindowWidth = double.NaN;
        private double m_WindowHeight = double.NaN;
        private double m_PreviewAspect = 16d / 9d;
        private bool m_EnableWindowChange = false;
        #endregion

        #region Constructor
        public PreviewWindow()
        {
            Background = Brushes.Black;
        }
        #endregion

        #region Properties
        /// <summary>Width of the surface when its size is fixed</summary>
        public double WindowWidth
        {
            get { return m_WindowWidth; }
            set { m_WindowWidth = value; ApplySize(); }
        }

        /// <summary>Height of the surface when its size is fixed</summary>
        public double WindowHeight
        {
            get { return m_WindowHeight; }
            set { m_WindowHeight = value; ApplySize(); }
        }

        /// <summary>Width divided by height of the frames</summary>
        public double PreviewAspect
        {
            get { return m_PreviewAspect; }
            // Changing the aspect does not resize the surface.
            set { m_PreviewAspect = value; }
        }

        /// <summary>True when the surface follows the size of its window, else it keeps WindowWidth x WindowHeight</summary>
        public bool EnableWindowChange
        {
            get { return m_EnableWindowChange; }
            set { m_EnableWindowChange = value; ApplySize(); }
        }
        #endregion

        #region Methods
        private void ApplySize()
        {
            // Follow mode puts Width and Height back to NaN so the layout sizes the border.
            // Setting WindowWidth, WindowHeight or EnableWindowChange reapplies this at once.
            Width = m_EnableWindowChange ? double.NaN : m_WindowWidth;
            Height = m_EnableWindowChange ? double.NaN : m_WindowHeight;
        }
        #endregion
    }
}
