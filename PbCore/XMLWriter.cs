using System;
using System.Xml;
using System.IO;

namespace PbCore
{
    /// <summary>
    /// XML documnet Writer
    /// </summary>
    public class XMLWriter
    {
        /// <summary>
        /// Element names and XPaths for the plist skeleton; the XPaths must match the nesting that
        /// SaveXmlFile builds.
        /// </summary>
        private const string KEY = "key";
        private const string STRING = "string";
        private const string PLIST = "<plist></plist>";
        private const string DICT = "dict";
        private const string VERSION = "version";
        private const string VERSION_1 = "1.0";
       
        private const string PLIST_DICT = "/plist/dict";
        private const string ARRAY = "array";
        private const string VMCHISTORY = "VmcHistory";

        private const string PLIST_DICT_ARRAY = "/plist/dict/array";
        private const string PLIST_DICT_ARRAY_DICT = "/plist/dict/array/dict";
        private const string PLIST_DICT_ARRAY_DICT_DICT = "/plist/dict/array/dict/dict";

        private const string VMCPROJECT = "VmcProject";
        private const string VMPPATH = "vmpPath";
        private const string THUMBNAILPATH = "thumbnailPath";
        private const string EXPORTFILEPATHORURL = "exportFilePathOrURL";

        //The instance for xml Document
        XmlDocument m_writerDocument;

        public XMLWriter()
        {
            m_writerDocument = new XmlDocument();
        }
        /// <summary>
        /// create the XML File with file document path
        /// </summary>
        /// <param name="filePath"> The xml file documnet path</param>
        public bool CreateXmlFile(string filePath)
        {
            // Returns false on an empty path or any IO failure. An existing file is always
            // replaced with a fresh skeleton.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            FileInfo file = new FileInfo(filePath);
            try
            {
                if (file.Exists == false)
                {
                    // Creates missing parent folders so a new path can be saved.
                    if(file.Directory.Exists == false)
                        Directory.CreateDirectory(file.Directory.FullName);

                    this.SaveXmlFile(filePath);
                }
                else
                {
                    File.Delete(filePath);
                    this.SaveXmlFile(filePath);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Write the file document and save.
        /// </summary>
        /// <param name="filePath">the xml file document path</param>
        private void SaveXmlFile(string filePath)
        {
            //Init the root document 
            m_writerDocument.LoadXml(
                 PLIST);
            //Init plist Node
            XmlElement _rootNode = this.m_writerDocument.DocumentElement;
            // LoadXml above discards earlier content, so repeated saves do not stack nodes.
            this.SetAttributeNode(_rootNode, VERSION, VERSION_1);
            this.AppendChild(_rootNode, DICT, "");

            //Init the dict node
            XmlNodeList _rootNodeList = this.m_writerDocument.SelectNodes(PLIST_DICT);//one node
            // Each SelectNodes relies on the append just before it. If a path matches nothing, [0]
            // is null, and AppendChild returns false without adding.
            this.AppendChild(_rootNodeList[0], KEY, VMCHISTORY);
            this.AppendChild(_rootNodeList[0], ARRAY,"" );
            //Init the array node
            _rootNodeList = this.m_writerDocument.SelectNodes(PLIST_DICT_ARRAY);//on node
            this.AppendChild(_rootNodeList[0], DICT, "");

            //Init the array>dict node
            _rootNodeList = this.m_writerDocument.SelectNodes(PLIST_DICT_ARRAY_DICT);//one node
            this.AppendChild(_rootNodeList[0], KEY, VMCPROJECT);
            this.AppendChild(_rootNodeList[0], DICT ,"" );
           
            //Init the array>dict>dict node
            _rootNodeList = this.m_writerDocument.SelectNodes(PLIST_DICT_ARRAY_DICT_DICT);//one node
            // Each key is followed by its string, which GetDictProperty reads back as the key's
            // next sibling.
            this.AppendChild(_rootNodeList[0], KEY, VMPPATH);
            this.AppendChild(_rootNodeList[0], STRING, "");
            this.AppendChild(_rootNodeList[0], KEY, THUMBNAILPATH);
            this.AppendChild(_rootNodeList[0], STRING, "");
            this.AppendChild(_rootNodeList[0], KEY, EXPORTFILEPATHORURL);
            this.AppendChild(_rootNodeList[0], STRING, "");

            //Set the file document encoding 
            XmlTextWriter xtWriter = new XmlTextWriter(filePath, null);
            //Set the xml format
            xtWriter.Formatting = Formatting.Indented;
            //Save the file document.
            m_writerDocument.Save(xtWriter);
            // The writer was opened with a null encoding, which XmlTextWriter writes as UTF-8.
            xtWriter.Close();		
          
        }

        /// <summary>
        /// Set the attribute to the specific attribute node
        /// </summary>
        /// <param name="elem">the node which will be set the attribute</param>
        /// <param name="attributeName">the attribute name</param>
        /// <param name="value">the attribute value</param>
        private bool SetAttributeNode(XmlElement elem, string attributeName, string value)
        {
            if (elem == null)
            {
                return false;
            }
            // The attribute belongs to this writer's document, so elem must belong to it too, or
            // attaching fails.
            XmlAttribute attribute = this.m_writerDocument.CreateAttribute(attributeName);
            if (attribute == null)
            {
                return false;
            }
            attribute.Value = value;
            elem.SetAttributeNode(attribute);
            return true;

        }
       
        /// <summary>
        /// Append the child node to parent Node
        /// </summary>
        /// <param name="node">the parent node </param>
        /// <param name="childName">the child node</param>
        /// <param name="value">the child innerText</param>
        public bool AppendChild(XmlNode node,string childName ,string value)
        {
            if (node == null)
            {
                return false;
            }
            // The element is created by this writer's document, so node must come from the same
            // document.
            XmlElement xmlElem = this.m_writerDocument.CreateElement(childName);
            if (xmlElem == null)
            {
                return false;
            }
            xmlElem.InnerText = value;
            node.AppendChild(xmlElem);
            return true;
        }
    }
}
