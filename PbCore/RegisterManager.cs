namespace PbCore
{
    /// <summary>
    /// Gives the registry access that the settings (PBEnvironment, the window configure objects) go through.
    /// </summary>
    public static class RegisterManager
    {
        #region Members
        /// <summary>
        /// RegisterEntry holds no fields, so one instance serves every caller.
        /// </summary>
        private static readonly RegisterEntry m_RegEntry = new RegisterEntry();
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes registry values.
        /// </summary>
        public static RegisterEntry RegEntry
        {
            get { return m_RegEntry; }
        }
        #endregion
    }
}
