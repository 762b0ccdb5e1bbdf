/*
 * Collects the text of the string-typed child nodes of one XML array node into a list of strings.
 * The list is filled by Analyze and read back through GetMainItem. The node is stored by the
 * constructor and only parsed when Analyze is called, so the list stays empty until then.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    ///  XML 文字列配列解析クラス
    /// </summary>
    public class FilesArray : List<string>, IXmlAnalyzer
    {
        private XmlNode m_AnalyzeNode;

          public FilesArray(XmlNode arrayNode)
        {
            m_AnalyzeNode = arrayNode;
        }

        /// <summary>
        /// メインファイル
        /// </summary>
        public string GetMainItem()
        {
            // The first entry counts as the main file, and an empty list yields string.Empty
            // rather than throwing.
            if (0 < this.Count)
            {
                return this[0];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 解析ノード取得
        /// </summary>
        public XmlNode AnalyzeNode
        {
            get
            {
                return m_AnalyzeNode;
            }
        }

        /// <summary>
        /// フォーク解析
        /// </summary>
        public void Analyze()
        {
            // A null node leaves the list as it is. Children that NodeFormater does not accept as
            // string nodes are skipped, so entries keep the document order of the accepted nodes.
            if (m_AnalyzeNode == null) return ;
            for (int i = 0;i<m_AnalyzeNode.ChildNodes.Count;i++)
            {
                XmlNode stringNode = m_AnalyzeNode.ChildNodes[i];
                if (NodeFormater.IsStringNode(stringNode))
                {
                    this.Add(stringNode.InnerText);
                }
            }
        }
    }
}
