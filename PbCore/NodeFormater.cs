/*
 * Classifies XML nodes by element name. Each name is lowered with ToLower and compared with "key",
 * "array", "dict" or "string", and every helper returns false for a null node.
 */
using System;
using System.Xml;

using System.Windows.Controls;
using System.Windows.Interop;

namespace PbCore
{
    /// <summary>
    /// 节点管理器
    /// </summary>
    internal static class NodeFormater
    {
        /// <summary>
        /// 关键字：必须与KeyFormater中的关键字位置一致
        /// </summary>
        private static readonly string[] m_keyList ={"key","array","dict","string"};
        
        /// <summary>
        /// 判断是否为关键字值节点
        /// </summary>
        internal static bool IsKeyNode(XmlNode node)
        {
            if (node != null)
            {
                // XmlNode.Name includes any namespace prefix, so an element such as "x:key" does
                // not match.
                if (m_keyList[0] == node.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否为文件夹List列表
        /// </summary>
        internal static bool IsArrayNode(XmlNode node)
        {
            if (node != null)
            {
                // Index 1, "array". Reordering m_keyList changes what each helper accepts.
                if (m_keyList[1] == node.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否为文件、图片素材列表了列表
        /// </summary>
        internal static bool IsDictNode(XmlNode node)
        {
            if (node != null)
            {
                // Index 2, "dict".
                if (m_keyList[2] == node.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests index 3, "string", with the same null and case handling as the other helpers.
        /// </summary>
        internal static bool IsStringNode(XmlNode node)
        {
            if (node != null)
            {
                if (m_keyList[3] == node.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
