namespace PbCore
{
    /// <summary>
    /// A point of a song (the start of its chorus) found by the Samurai content analysis
    /// </summary>
    public class SamuraiMelodyMark : ISamuraiMelodyMark
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor; no member changes it afterwards.
        /// </summary>
        private ulong m_StartPoint;

        #endregion

        #region Constructor

        public SamuraiMelodyMark(ulong startPoint)
        {
            m_StartPoint = startPoint;
        }

        #endregion

        #region ISamuraiMelodyMark Members

        /// <summary>
        /// The point in milliseconds
        /// </summary>
        public ulong StartPoint
        {
            get { return m_StartPoint; }
        }

        #endregion
    }
}
