/*
 * Holds process-wide background-music state in static fields, so every caller reads and writes the
 * same values. The shared list container is created once and is never replaced. The template
 * screens set the template-changed flag before they move on to the later stages.
 */
using Briradex.QualeNo.Area.BackgroundMusic;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// BackGroundMusicListCollection
    /// </summary>
    public class BackGroundMusicListCollection
    {
        /// <summary>
        /// Written by the template view: true when the template or its detail settings changed on
        /// the way out.
        /// </summary>
        private static bool m_bIsTemplateChanged = false;
        /// <summary>
        /// Starts true for the process.
        /// </summary>
        private static bool m_bIsFirstBGMView = true;
        private static BgmListItemCollection m_bgmListItemColl = new BgmListItemCollection();

        /// <summary>
        /// BGMListItemCollection
        /// </summary>
        public static BgmListItemCollection BGMListItemContainer
        {
            get { return m_bgmListItemColl; }
        }

        /// <summary>
        /// If Template chanfed
        /// </summary>
        public static bool IsTemplateChaged
        {
            get
            {
                return m_bIsTemplateChanged;
            }
            set
            {
                m_bIsTemplateChanged = value;
            }
        }

        /// <summary>
        /// IsFirstBGMView
        /// </summary>
        public static bool IsFirstBGMView
        {
            get
            {
                return m_bIsFirstBGMView;
            }
            set
            {
                m_bIsFirstBGMView = value;
            }
        }

    }
}
