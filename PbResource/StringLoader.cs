using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PbResource
{
    /// <summary>
    /// Gives the program's texts by key, from the string table shipped next to the program (StringTable.xml).
    /// </summary>
    public class StringLoader
    {
        #region Members
        private const string TABLE_FILE_NAME = "StringTable.xml";

        private static readonly StringLoader m_GlobalStringLoader = new StringLoader();

        private readonly Dictionary<string, string> m_Strings = new Dictionary<string, string>();
        private string m_Language = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Reads the string table.
        /// </summary>
        public StringLoader()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TABLE_FILE_NAME);
            if (!File.Exists(path))
            {
                return;
            }

            XmlDocument table = new XmlDocument();
            table.Load(path);
            m_Language = table.DocumentElement.GetAttribute("language");
            foreach (XmlElement item in table.DocumentElement.GetElementsByTagName("String"))
            {
                m_Strings[item.GetAttribute("key")] = item.InnerText;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The loader the whole program shares.
        /// </summary>
        public static StringLoader GlobalStringLoader
        {
            get { return m_GlobalStringLoader; }
        }

        /// <summary>
        /// The language of the table (a culture name such as "en-US").
        /// </summary>
        internal string Language
        {
            get { return m_Language; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The text of a key; the key itself when the table lacks it, empty for no key. Never null.
        /// </summary>
        public string GetString(string key)
        {
            if (key == null)
            {
                return string.Empty;
            }

            string text;
            return m_Strings.TryGetValue(key, out text) ? text : key;
        }
        #endregion
    }
}
