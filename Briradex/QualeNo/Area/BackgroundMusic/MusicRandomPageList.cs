using System;
using System.Collections.Generic;
using Qualeno.DataSource.MusicData;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// The songs of a channel, handed out in pages of at most a given count: the pages follow one random order
    /// of all the songs, so no song comes again before every song has come once; then a new order is drawn.
    /// </summary>
    public class MusicRandomPageList
    {
        #region Fields

        /// <summary>
        /// One Random shared by all lists: new Random instances created in quick succession can
        /// share a time-based seed.
        /// </summary>
        private static readonly Random s_Random = new Random();

        /// <summary>
        /// The songs in the current random order
        /// </summary>
        private readonly List<IMusicData> m_Musics;

        /// <summary>
        /// Largest number of songs on a page
        /// </summary>
        private readonly int m_MaxCount;

        /// <summary>
        /// Position in m_Musics of the first song of the next page
        /// </summary>
        private int m_NextIndex;

        private IMusicRandomPage m_CurrentPage;

        #endregion

        #region Constructors

        public MusicRandomPageList(IMusicDataCollection musics, int maxCount)
        {
            // Copied, so shuffling never reorders the caller's collection.
            m_Musics = new List<IMusicData>(musics);
            m_MaxCount = maxCount;
            // Starting at Count makes the first RandomNextPage shuffle.
            m_NextIndex = m_Musics.Count;
            m_CurrentPage = new MusicRandomPage(new List<IMusicData>());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The page that RandomNextPage picked last (empty before the first call)
        /// </summary>
        public IMusicRandomPage CurrentPage
        {
            get { return m_CurrentPage; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Goes on to the next page of the random order, drawing a new order when every song has come
        /// </summary>
        public void RandomNextPage()
        {
            // An empty channel shuffles nothing and gives an empty page on every call.
            if (m_NextIndex >= m_Musics.Count)
            {
                Shuffle();
                m_NextIndex = 0;
            }
            // With 20 songs and at most 8 per page, the pages hold 8, 8 and 4, and then a new
            // order is drawn; a short last page is not filled up from the next order. m_MaxCount
            // must be positive: 0 never advances, and a negative value makes GetRange throw.
            int count = Math.Min(m_MaxCount, m_Musics.Count - m_NextIndex);
            m_CurrentPage = new MusicRandomPage(m_Musics.GetRange(m_NextIndex, count));
            m_NextIndex += count;
        }

        /// <summary>
        /// Draws a new random order of the songs (Fisher-Yates)
        /// </summary>
        private void Shuffle()
        {
            for (int i = m_Musics.Count - 1; i > 0; i--)
            {
                // Next(i + 1) returns 0..i inclusive, so a song may stay in place, as Fisher-Yates
                // needs.
                int j = s_Random.Next(i + 1);
                IMusicData music = m_Musics[i];
                m_Musics[i] = m_Musics[j];
                m_Musics[j] = music;
            }
        }

        #endregion
    }
}
