/*
 * A mutable IPreviewQuality that only stores its values: an int quality level, a WPF Size for the
 * decode size and a 3D flag. The setters neither check nor notify, and a new instance starts at
 * level 0 with a 0 x 0 size in 2D.
 */
using System.Windows;

namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Quality of a timeline preview</summary>
    public class PreviewQuality : IPreviewQuality
    {
        #region Fields
        private int m_EnumPreviewQuality;
        private Size m_PreviewQualityData;
        private bool m_Is3DMode;
        #endregion

        #region IPreviewQuality Members
        public int EnumPreviewQuality
        {
            get { return m_EnumPreviewQuality; }
            set { m_EnumPreviewQuality = value; }
        }

        public Size PreviewQualityData
        {
            get { return m_PreviewQualityData; }
            set { m_PreviewQualityData = value; }
        }

        public bool Is3DMode
        {
            get { return m_Is3DMode; }
            set { m_Is3DMode = value; }
        }
        #endregion
    }
}
