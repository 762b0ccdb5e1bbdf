using System;
using System.Linq;
using System.Xml;

namespace PbCore
{
    static class XMLHelper
    {
        /// <summary>
        /// Find node from the parent node 
        /// </summary>
        /// <param name="parentNode">the parent node</param>
        /// <param name="childNodeName">the child name </param>
        internal static XmlNode FindNode(XmlNode parentNode, String childNodeName)
        {
            // Depth-first in document order, returning the first match found. A matching node's
            // own children are not searched.
            XmlNode _findNode = null;
            foreach (XmlNode _node in parentNode)
            {
                if (_node.Name == childNodeName)
                {
                    _findNode = _node;
                    break;
                }
                else
                {
                    XmlNode _returnNode = FindNode(_node, childNodeName);
                    if (_returnNode != null)
                    {
                        return _returnNode;
                    }
                }
            }
            return _findNode;
        }
        /// <summary>
        /// Find node from the parent node ,The node must have the specific attribute name and attribute value
        /// </summary>
        /// <param name="parentNode">the parent node</param>
        /// <param name="childNodeName">the child name</param>
        /// <param name="attrName">the attribute name</param>
        /// <param name="attrValue">the attribute value</param>
        internal static XmlNode FindNode(XmlNode parentNode, String childNodeName, String attrName, String attrValue)
        {
            XmlNode _findNode = null;
            foreach (XmlNode _node in parentNode)
            {
                // A node with a matching name but no matching attribute is neither returned nor
                // searched below.
                if (_node.Name == childNodeName)
                {//Find matched  node.
                    // The node name test is case-sensitive, but attribute names and values are
                    // lowercased before comparing. attrName and attrValue must therefore be
                    // lowercase to ever match.
                    if (0 < _node.Attributes.Count)
                    {//If matched node has Attribute
                        for (int i = 0; i < _node.Attributes.Count; i++)
                        {//Find correct node which has specific attribute in specific value .
                            XmlAttribute _att = _node.Attributes[i];
                            if (_att.Value.ToLower() == attrValue && _att.Name.ToLower() == attrName)
                            {
                                _findNode = _node;
                                break;
                            }
                        }
                        if (null != _findNode)
                            break;
                    }
                }
                else
                {//Continue to find from other node.
                    XmlNode _returnNode = FindNode(_node, childNodeName, attrName, attrValue);
                    if (_returnNode != null)
                    {
                        return _returnNode;
                    }
                }
            }
            return _findNode;
        }

        internal static string GetAttrValue(string attrName,XmlNode xmlNode)
        {
           // A missing attribute gives an empty string. xmlNode must be an element, since
           // Attributes is null for other node types.
           if(xmlNode.Attributes[attrName] != null)
              return xmlNode.Attributes[attrName].Value;
           return string.Empty;
        }
        
    }
}
