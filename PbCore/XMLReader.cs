using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace PbCore
{
    /// <summary>
    /// XML document reader
    /// </summary>
    public class XMLReader
    {

        XmlDocument m_writerDocument;

        private string m_filePath = string.Empty;

        /// <summary>
        /// Set the xml file document
        /// </summary>
        public XMLReader(string XMLfilePath)
        {
            m_filePath = XMLfilePath;
            m_writerDocument = new XmlDocument();
            // With a null XmlResolver, loading never fetches external DTDs or entities.
            m_writerDocument.XmlResolver = null;
        }

        /// <summary>
        /// Get the property value from the XML document with Queryparam
        /// </summary>
        /// <param name="param"> the xml file path,use XPath</param>
        public IList<string> GetPropertyList(string param)
        {
            IList<string> propertiesList = new List<string>();
            if (string.IsNullOrEmpty(param))
            {
                return propertiesList;
            }
            try
            {
                // The file is reloaded on every call, so changes between calls are seen. A load or
                // XPath failure yields an empty list.
                m_writerDocument.Load(m_filePath);
                XmlNodeList xmlNodeList = m_writerDocument.SelectNodes(param);
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    XmlNode node = xmlNodeList[i];//the value contener node.If the xpath is correct ,this node must be dict,then the nextNode must be  string
                    XmlNode valueNode = node.NextSibling;
                    // If a match has no next sibling, the exception ends the loop, and the values
                    // collected so far are returned.
                    propertiesList.Add(valueNode.InnerText);
                }
            }
            catch (Exception)
            {
            }
            return propertiesList;
        }
        
        /// <summary>
        /// Get the string 's innertext with node name
        /// </summary>
        /// <param name="param">the xmlnode name</param>
        public string GetProperty(string param)
        {
            string value = string.Empty;
            if (string.IsNullOrEmpty(param))
            {
                return value;
            }
            try
            {
                // Searches from the root for the first node named param, depth-first, using an
                // exact case-sensitive name.
                m_writerDocument.Load(m_filePath);
                XmlElement _rootNode = m_writerDocument.DocumentElement;
                value = this.GetProperty(_rootNode, param);
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get the special attribute value with the special attribute name from xml document 
        /// </summary>
        /// <param name="param">the xmlnode name</param>
        /// <param name="attribute">the attribute name</param>
        public string GetProperty(string param,string attribute)
        {
            string value = string.Empty;
            if (string.IsNullOrEmpty(param) || string.IsNullOrEmpty(attribute))
            {
                return value;
            }
            try
            {
                m_writerDocument.Load(m_filePath);
                XmlElement _rootNode = m_writerDocument.DocumentElement;
                value = this.GetProperty(_rootNode, param,attribute);
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Get the string 's innertext with node name
        /// </summary>
        /// <param name="node">the root node</param>
        /// <param name="name">the xmlnode name</param>
        private string GetProperty(XmlNode node, string name)
        {
            string result = string.Empty;
            if (string.Compare(node.Name, name) == 0)
            {
                result = node.InnerText;
                return result;
            }
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                result = this.GetProperty(node.ChildNodes[i], name);
                // An empty result counts as not found, so a match with no text lets the search go
                // on to later nodes.
                if (!string.IsNullOrEmpty(result))
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Get the special attribute value with the special attribute name from xml document 
        /// </summary>
        /// <param name="node">the root node</param>
        /// <param name="name">the xmlnode name</param>
        /// <param name="attribute">the attribute name</param>
        private string GetProperty(XmlNode node, string name,string attribute)
        {
            string result = string.Empty;
            if (string.Compare(node.Name, name) == 0)
            {
                XmlAttributeCollection attrs = node.Attributes;
                // A matching node without the attribute throws here, and the public overload then
                // returns an empty string.
                result = attrs[attribute].Value;
                return result;
            }
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                result = this.GetProperty(node.ChildNodes[i], name,attribute);
                if (!string.IsNullOrEmpty(result))
                {
                    break;;
                }
            }
            return result;
        }

       /// <summary>
        /// Get the string 's innertext with node name
        /// </summary>
        /// <param name="param">the xmlnode name</param>
       public string GetDictProperty(string param)
       {
           string value = string.Empty;
           if (string.IsNullOrEmpty(param))
           {
               return value;
           }
           try
           {
               m_writerDocument.Load(m_filePath);
               // param is an XPath to a key node, and the text of the node right after it is
               // returned. No match or no following node gives an empty string through the catch.
               XmlNode keyNode = m_writerDocument.SelectSingleNode(param);
               XmlNode valueNode = keyNode.NextSibling;
               value = valueNode.InnerText;
           }
           catch (Exception)
           {
           }
           return value;
       }
      
    }
}
