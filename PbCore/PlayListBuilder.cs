/*
 * Loads an XML file and turns its root into an IPlayList. Build loads the file and hands the root
 * element to Analyze. Analyze parses the root's first child with Dict and picks ContentsGroupList
 * or FolderList from the first entry's KEY. Null comes back when the file is missing, the dict has
 * no values, the first entry is empty, or the key matches neither kind. Reset points the same
 * builder at another file.
 */
using System;
using System.IO;
using System.Xml;

using Qualeno.EngineFacade;

namespace PbCore
{
    public sealed class PlayListBuilder
    {
        // プールバーXMLファイル名
        private string m_xmlFile = String.Empty;

        //-----------------------
        // Constructor
        //      ＰＢ／ＸＭＬ情報から再生リストを構成する場合に使用
        //-----------------------
        public PlayListBuilder(string xmlFile)
        {
            m_xmlFile = xmlFile;
        }

        //-----------------------
        // Operation
        //      ＰＬＡＹ　ＬＩＳＴ　ＢＵＩＬＯＤ
        //-----------------------
        public IPlayList Build()
        {
            //-----------------------
            // load
            //-----------------------
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or entities
            // named in the file.
            doc.XmlResolver = null;
            if (File.Exists(m_xmlFile))
            {
                // Load throws on malformed XML; only a missing file is turned into null.
                doc.Load(m_xmlFile);

                return Analyze(doc.DocumentElement);
            }

            return null;
        }

        /// <summary>
        /// PBXMLファイル名を再設定する
        /// </summary>
        /// <param name="xmlFile"></param>
        public void Reset(string xmlFile)
        {
            m_xmlFile = xmlFile;
        }


        private IPlayList Analyze(XmlElement element)
        {
            IPlayList list = null;

            // Qualeno List 取得
            Dict dict = new Dict(element.ChildNodes[0]);
            // Only the root's first child node is parsed; any later siblings are ignored.
            dict.Analyze();

            if (0 < dict.ValueList.Count)
            {
                DictValueEntry entry = (DictValueEntry)dict.ValueList[0];  // List.<1>

                if (!entry.IsEmpty)
                {
                    // The first entry's KEY decides the list type; KeyFormater tests
                    // contents-group keys before folder keys.
                    if (KeyFormater.IsContentsGroupList(entry.KEY))
                    {
                        //-----------------------
                        // コレクション
                        //-----------------------
                        list = new ContentsGroupList(dict);
                    }
                    else if (KeyFormater.IsFolderList(entry.KEY))
                    {
                        //-----------------------
                        // フォルダ
                        //-----------------------
                        list = new FolderList(dict);
                    }
                }
            }

            return list;
        }
    }
}
