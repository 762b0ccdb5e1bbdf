/*
 * A plain holder for a decode level and a width and height. All three are unsigned, start at zero
 * and are stored by their setters without checks or change events.
 */
namespace Qualeno.DataSource.PreviewData
{
    /// <summary>How finely a timeline preview decodes</summary>
    public class PreviewLevel
    {
        #region Fields
        private uint m_DecodeLevel;
        private uint m_Width;
        private uint m_Height;
        #endregion

        #region Properties
        public uint DecodeLevel
        {
            get { return m_DecodeLevel; }
            set { m_DecodeLevel = value; }
        }

        public uint Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public uint Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
        #endregion
    }
}
