// Stand-in for the native video engine (Qualeno.EngineFacade): the exception the engine throws, and hands to
// IProjectTrack.Notify, with its error code.

using System;

namespace Qualeno.EngineFacade
{
    /// <summary>
    /// An error of the engine.
    /// </summary>
    public class FacadeException : Exception, IEngineError
    {
        #region Members
        private ErrorId m_ErrorID = ErrorId.Unknown;
        #endregion

        #region Properties
        /// <summary>
        /// The error code.
        /// </summary>
        public ErrorId ErrorID
        {
            get { return m_ErrorID; }
            set { m_ErrorID = value; }
        }
        #endregion
    }
}
