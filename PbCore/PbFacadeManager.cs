using Qualeno.HelperFacade;

namespace PbCore
{
    /// <summary>Creates the engine and the helper service once, and lets them go at the end</summary>
    public static class PbFacadeManager
    {
        #region Fields
        /// <summary>
        /// One lock guards both facades, so create and dispose calls on either of them run one at a
        /// time.
        /// </summary>
        private static readonly object m_Lock = new object();
        private static Qualeno.EngineFacade.EngineFacade m_EngineFacade = null;
        private static IHelperFacade m_HelperFacade = null;
        #endregion

        #region Methods
        /// <summary>The engine, created on first use</summary>
        public static Qualeno.EngineFacade.EngineFacade CreateFacade()
        {
            lock (m_Lock)
            {
                if (null == m_EngineFacade)
                {
                    m_EngineFacade = new Qualeno.EngineFacade.EngineFacade();
                }
                return m_EngineFacade;
            }
        }

        /// <summary>The helper service, created on first use</summary>
        public static IHelperFacade CreateHelperFacde()
        {
            lock (m_Lock)
            {
                if (null == m_HelperFacade)
                {
                    m_HelperFacade = HelperFacade.CreateInstance();
                }
                return m_HelperFacade;
            }
        }

        /// <summary>Lets the engine go (its previews stop)</summary>
        public static void DisposeEngineFacde()
        {
            lock (m_Lock)
            {
                if (null != m_EngineFacade)
                {
                    // The engine is disposed before the field is cleared. The next CreateFacade
                    // then builds a new engine.
                    m_EngineFacade.Dispose();
                    m_EngineFacade = null;
                }
            }
        }

        /// <summary>Lets the helper service go</summary>
        public static void DisposeHelperFacde()
        {
            lock (m_Lock)
            {
                // The helper is only dropped, not disposed. The next CreateHelperFacde creates a
                // new one.
                m_HelperFacade = null;
            }
        }

        /// <summary>Lets the music library go</summary>
        public static void ReleaseMusicAccess()
        {
            // This call runs outside the lock.
            Qualeno.MusicAccessFacade.MusicDataFacadeFactory.DeleteInstance();
        }
        #endregion
    }
}
