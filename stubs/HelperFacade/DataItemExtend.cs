// Stands in for the melody analysis of a song by the native helper service (Qualeno.HelperFacade): no file has been
// analysed, so the state stays SAMURAI_STATE_NOT_ANALYZED and there is no chorus.
namespace Qualeno.HelperFacade
{
    /// <summary>The melody analysis of a song</summary>
    public class DataItemExtend
    {
        #region Fields
        private string m_FilePath;
        #endregion

        #region Constructor
        public DataItemExtend(string filePath)
        {
            m_FilePath = filePath;
        }
        #endregion

        #region Properties
        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        public samurai_state State
        {
            get { return samurai_state.SAMURAI_STATE_NOT_ANALYZED; }
        }
        #endregion

        #region Methods
        /// <summary>The chorus of the song of the length; none without an analysis</summary>
        public ISabiItem GetSabiItem(long musicLength)
        {
            return null;
        }
        #endregion
    }
}
