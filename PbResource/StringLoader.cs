namespace PbResource
{
    /// <summary>
    /// TEMPORARY (issue 8 helper): minimal version so that the command line compiles; issue 3 owns this class
    /// and its string table. It answers the key itself.
    /// </summary>
    public class StringLoader
    {
        private static StringLoader m_GlobalStringLoader = new StringLoader();

        public static StringLoader GlobalStringLoader
        {
            get { return m_GlobalStringLoader; }
        }

        public string GetString(string key)
        {
            return key;
        }
    }
}
