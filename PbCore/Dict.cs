using System.Xml;

namespace PbCore
{
    /// <summary>
    /// A dict node of a PMB playlist file (plist XML): its key and value entries (DictValueEntry) in ValueList
    /// </summary>
    internal class Dict : XmlAnalyzerBase
    {
        /// <summary>
        /// The keys taken (lower case); null: the keys KeyFormater knows
        /// </summary>
        private string[] m_Keys;

        /// <summary>
        /// A dict taking the keys KeyFormater knows
        /// </summary>
        internal Dict(XmlNode dictNode)
            : this(dictNode, null)
        {
        }

        /// <summary>
        /// A dict taking only the given keys (lower case)
        /// </summary>
        internal Dict(XmlNode dictNode, string[] keys)
            : base(dictNode)
        {
            // Null keeps the base rule for which keys are taken.
            m_Keys = keys;
        }

        protected override bool IsUseaebleItem(XmlNode keyNode)
        {
            if (null == m_Keys)
            {
                return base.IsUseaebleItem(keyNode);
            }

            // With keys given, only entries whose key text KeyFormater.IsValid accepts for them go
            // into ValueList.
            return KeyFormater.IsValid(m_Keys, keyNode.InnerText);
        }
    }
}
