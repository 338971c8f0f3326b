/*
 * Turns an XML string into an instance of T with XmlSerializer, for example the generated business
 * classes; malformed XML or a root element that does not match T throws InvalidOperationException.
 */
using System.IO;
using System.Xml.Serialization;

namespace GALDALIA.FenraRen.Plugin.Core
{
    public class XmlChangeModel
    {
        /// <summary>
        /// 将xml文本转换为实体
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="xml">xml文本</param>
        public static T XmlToModel<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
