namespace PbResource
{
    /// <summary>
    /// Minimal placeholder so that files naming PbResource compile in this branch;
    /// the string table's StringLoader (issue 3) replaces it at merge.
    /// </summary>
    public class StringLoader
    {
        private static StringLoader m_GlobalStringLoader = new StringLoader();

        /// <summary>
        /// The loader the program uses.
        /// </summary>
        public static StringLoader GlobalStringLoader
        {
            get { return m_GlobalStringLoader; }
        }

        /// <summary>
        /// Returns the key itself.
        /// </summary>
        public string GetString(string key)
        {
            return key;
        }
    }
}
