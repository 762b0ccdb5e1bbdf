namespace PbCore
{
    /// <summary>Base of the managers: the way to the engine</summary>
    public class PbManagerBase
    {
        #region Fields
        /// <summary>
        /// There is one shared instance. The protected constructor lets managers derive from this
        /// class, but only this instance is handed out.
        /// </summary>
        private static readonly PbManagerBase m_Instance = new PbManagerBase();
        #endregion

        #region Constructor
        protected PbManagerBase()
        {
        }
        #endregion

        #region Properties
        /// <summary>The one instance the managers reach the engine through</summary>
        public static PbManagerBase Instance
        {
            get { return m_Instance; }
        }

        /// <summary>The engine</summary>
        public Qualeno.EngineFacade.EngineFacade EngineFacade
        {
            // Resolved through PbFacadeManager on each access, so after DisposeEngineFacde the
            // next access gets a new engine.
            get { return PbFacadeManager.CreateFacade(); }
        }

        /// <summary>The music library</summary>
        public Qualeno.MusicAccessFacade.IMusicAccessFacade MusicAccessFacade
        {
            // Obtained from the factory on each access.
            get { return Qualeno.MusicAccessFacade.MusicDataFacadeFactory.CreateMusicAccessFacadeInstance(); }
        }
        #endregion
    }
}
