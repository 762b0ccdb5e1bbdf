/*
 * Holds how a title looks (colours, sizes, shadow, bold, italic, drawn over the picture) and where
 * it stands on the timeline, once in frames (InOut) and once in milliseconds (InOutSec). Both
 * point objects are created with the TitleEx and only read out, so callers write points into them
 * rather than swapping them. EngineFacade.SetPoints fills both from one begin and length, with
 * inclusive out points.
 */
namespace Qualeno.DataSource.TemplateData
{
    /// <summary>How a title is drawn and where it stands on the timeline</summary>
    public class TitleEx
    {
        #region Fields
        /// <summary>
        /// Colours are whole ulong values in the same form as TextColor; sizes and blur are
        /// unsigned, so they cannot be negative.
        /// </summary>
        private ulong m_TextColor;
        private ulong m_TextSize;
        private ulong m_EdgeColor;
        private ulong m_EdgeSize;
        private ulong m_ShadowColor;
        private ulong m_ShadowBlur;
        /// <summary>
        /// Unlike the other measures, the shadow offsets are signed, so a shadow can fall left of
        /// or above the text.
        /// </summary>
        private long m_ShadowOffsetX;
        private long m_ShadowOffsetY;
        private bool m_IsBold;
        private bool m_IsItalic;
        private bool m_IsOver;
        private bool m_TitleUnused;
        /// <summary>
        /// Both pairs keep an inclusive out point: EngineFacade.SetPoints with begin 0 and length
        /// 3000 ms stores 0 to 2999 in m_InOutSec and the matching frame counts in m_InOut.
        /// </summary>
        private readonly InOutPoint m_InOut = new InOutPoint();
        private readonly InOutPoint m_InOutSec = new InOutPoint();
        #endregion

        #region Properties
        /// <summary>Text colour (0xAARRGGBB)</summary>
        public ulong TextColor
        {
            get { return m_TextColor; }
            set { m_TextColor = value; }
        }

        public ulong TextSize
        {
            get { return m_TextSize; }
            set { m_TextSize = value; }
        }

        public ulong EdgeColor
        {
            get { return m_EdgeColor; }
            set { m_EdgeColor = value; }
        }

        public ulong EdgeSize
        {
            get { return m_EdgeSize; }
            set { m_EdgeSize = value; }
        }

        public ulong ShadowColor
        {
            get { return m_ShadowColor; }
            set { m_ShadowColor = value; }
        }

        public ulong ShadowBlur
        {
            get { return m_ShadowBlur; }
            set { m_ShadowBlur = value; }
        }

        public long ShadowOffsetX
        {
            get { return m_ShadowOffsetX; }
            set { m_ShadowOffsetX = value; }
        }

        public long ShadowOffsetY
        {
            get { return m_ShadowOffsetY; }
            set { m_ShadowOffsetY = value; }
        }

        public bool IsBold
        {
            get { return m_IsBold; }
            set { m_IsBold = value; }
        }

        public bool IsItalic
        {
            get { return m_IsItalic; }
            set { m_IsItalic = value; }
        }

        /// <summary>True when the title is drawn over the picture</summary>
        public bool IsOver
        {
            get { return m_IsOver; }
            set { m_IsOver = value; }
        }

        /// <summary>True when the template does not use this title</summary>
        public bool TitleUnused
        {
            // Kept apart from Title.IsUsed; neither setter changes the other.
            get { return m_TitleUnused; }
            set { m_TitleUnused = value; }
        }

        /// <summary>In and out frames on the timeline</summary>
        public InOutPoint InOut
        {
            get { return m_InOut; }
        }

        /// <summary>In and out points on the timeline in milliseconds</summary>
        public InOutPoint InOutSec
        {
            get { return m_InOutSec; }
        }
        #endregion
    }
}
