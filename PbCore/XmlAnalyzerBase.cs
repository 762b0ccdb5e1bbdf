/*
 * Reads a dictionary-shaped XML node, whose children alternate key and value nodes, into a list of
 * DictValueEntry pairs. Analyze walks the children, pairs each key node with the sibling after it
 * and skips that sibling. PrepareItem keeps a pair only when IsUseaebleItem accepts the key text
 * through KeyFormater.IsUseable. Subclasses can override either method to change the filter or the
 * entry that is built.
 */
using System.Xml;
using System.Collections;

namespace PbCore
{
    class XmlAnalyzerBase : IXmlAnalyzer
    {
        private ArrayList m_ValueList;
        private XmlNode m_AnalyzeNode;

        protected XmlAnalyzerBase(XmlNode analyzeNode)
        {
            m_AnalyzeNode = analyzeNode;
            m_ValueList = new ArrayList();
        }

        #region IXmlAnalyzer members

        public ArrayList ValueList
        {
            get
            {
                return m_ValueList;
            }
        }

        public XmlNode AnalyzeNode
        {
            get
            {
                return m_AnalyzeNode;
            }
        }

        /// <summary>
        /// Entries are appended to ValueList, so a second call adds them again.
        /// </summary>
        public void Analyze()
        {
            if (null == m_AnalyzeNode)
            {
                return;
            }

            // If the node is not a dict node, the list stays empty.
            if (!NodeFormater.IsDictNode(m_AnalyzeNode))
            {
                return;
            }

            for (int i = 0; i < m_AnalyzeNode.ChildNodes.Count; i++)
            {
                XmlNode keyNode = m_AnalyzeNode.ChildNodes[i];
                // Children that are not key nodes are skipped. The ++i in the call uses up the
                // value node, so the loop continues after it.
                if (NodeFormater.IsKeyNode(keyNode))
                {
                    // if the key node is useable and the value node existed
                    DictValueEntry dict = PrepareItem(keyNode, m_AnalyzeNode.ChildNodes[++i]);
                    // When the key is rejected, PrepareItem returns DictValueEntry.Empty and
                    // nothing is added.
                    if (!dict.IsEmpty)
                    {
                        m_ValueList.Add(dict);
                    }
                }
            }
        }
        #endregion

        #region Protect methods

        protected virtual bool IsUseaebleItem(XmlNode keyNode)
        {
            // Check the key string
            return KeyFormater.IsUseable(keyNode.InnerText);
        }

        //外部派生类可调用
        protected virtual DictValueEntry PrepareItem(XmlNode keyNode, XmlNode valueNode)
        {
            if (IsUseaebleItem(keyNode))
            {
                // The key is stored as the key node's inner text, while the value is kept as the
                // node itself.
                return new DictValueEntry(keyNode.InnerText, valueNode);
            }

            return DictValueEntry.Empty;
        }
        #endregion
    }
}
