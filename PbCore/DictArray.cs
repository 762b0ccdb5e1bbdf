using System.Collections.Generic;
using System.Xml;

namespace PbCore
{
    /// <summary>
    /// An array node of a PMB playlist file (plist XML): the dicts in it that hold one of the given keys
    /// </summary>
    internal class DictArray : List<Dict>, IXmlAnalyzer
    {
        private XmlNode m_AnalyzeNode;
        private string[] m_Keys;

        /// <summary>
        /// The array node and the keys (lower case) its dicts are read for
        /// </summary>
        internal DictArray(XmlNode arrayNode, string[] keys)
        {
            m_AnalyzeNode = arrayNode;
            m_Keys = keys;
        }

        #region IXmlAnalyzer members

        public XmlNode AnalyzeNode
        {
            get
            {
                return m_AnalyzeNode;
            }
        }

        /// <summary>
        /// Reads each dict of the array; keeps those holding one of the keys
        /// </summary>
        public void Analyze()
        {
            // A node that is not an array leaves the list empty, so Count is 0 and ReadFiles
            // treats it as having no files.
            if (!NodeFormater.IsArrayNode(m_AnalyzeNode))
            {
                return;
            }

            // Children that are not dict nodes are skipped.
            foreach (XmlNode node in m_AnalyzeNode.ChildNodes)
            {
                if (NodeFormater.IsDictNode(node))
                {
                    Dict dict = new Dict(node, m_Keys);
                    dict.Analyze();
                    // Dicts with none of the keys are dropped, so indexes in this list need not
                    // match positions in the XML array.
                    if (0 < dict.ValueList.Count)
                    {
                        Add(dict);
                    }
                }
            }
        }

        #endregion
    }
}
