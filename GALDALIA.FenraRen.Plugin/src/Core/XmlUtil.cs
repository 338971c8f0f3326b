/*
 * Reads node text from XML, returning null instead of throwing when the node is absent. One
 * overload runs an XPath over a whole document; the other takes a direct child element by name and
 * also accepts a null parent.
 */
using System.Xml;

namespace GALDALIA.FenraRen.Plugin.Core
{
    public class XmlUtil
    {
        /// <summary>
        /// 根据xpath获取节点值
        /// </summary>
        /// <param name="doc">XmlDocument对象</param>
        /// <param name="xpath">XPath</param>
        /// <returns>节点的内容,没有返回 null</returns>
        public static string getNodeText(XmlDocument doc, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node != null)
            {
                return node.InnerText;
            }
            return null;
        }


        /// <summary>
        /// 根据父节点获得子节点的值
        /// </summary>
        /// <param name="parentNode">XmlNode</param>
        /// <param name="childNodeName">子节点name</param>
        /// <returns>子节点的内容,没有返回 null</returns>
        public static string getNodeText(XmlNode parentNode, string childNodeName)
        {
            if (parentNode == null)
            {
                return null;
            }
            // The indexer returns the first child element with that name, or null when there is
            // none.
            if (parentNode[childNodeName] == null)
            {
                return null;
            }
            return parentNode[childNodeName].InnerText;
        }
    }
}
