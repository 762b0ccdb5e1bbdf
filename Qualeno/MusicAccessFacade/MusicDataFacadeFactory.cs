/*
 * Hands out one shared IMusicAccessFacade, creating a MusicDataFacade on the first request and
 * returning the same one afterwards. DeleteInstance disposes the shared instance and clears the
 * slot, so the next request builds a new facade.
 */
using System;

namespace Qualeno.MusicAccessFacade
{
    public class MusicDataFacadeFactory
    {
        #region Fields
        static private IMusicAccessFacade m_MusicData = null;
        #endregion

        #region メソッド
        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static IMusicAccessFacade CreateMusicAccessFacadeInstance()
        {
            if (null == m_MusicData )
            {
                m_MusicData = new MusicDataFacade();
            }
            return m_MusicData;
        }

        public static void DeleteInstance()
        {
            if (null != m_MusicData)
            {
                IDisposable disposable = m_MusicData as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // The slot is cleared even when the instance was not IDisposable, so the next call to
            // CreateMusicAccessFacadeInstance always builds a new facade.
            m_MusicData = null;

        }

        #endregion

    }
}
