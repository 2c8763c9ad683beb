/*
 * Wraps XmlSerializer to convert objects to and from XML strings and UTF-8 files. LoadFile and
 * SaveFile pass through Deserialize and Serialize, and DeserializeLists reads an array of lists
 * one element at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace XmlTools
{
    /// <summary>
    /// XML读写工具：用XmlSerializer把对象和XML文本、文件互相转换
    /// </summary>
    public static class XmlTool
    {
        /// <summary>
        /// 从XML文本读取对象
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// 读取成员member下的一组列表(List&lt;T&gt;[])：XmlSerializer不能直接生成列表数组的读取器，所以逐个列表读取
        /// </summary>
        public static List<T>[] DeserializeLists<T>(string xml, string member)
        {
            List<List<T>> lists = new List<List<T>>();
            XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                // ReadToFollowing jumps to the first element named member anywhere in the
                // document; if there is none, or it is self-closing, the result is an empty array.
                if (reader.ReadToFollowing(member) && !reader.IsEmptyElement)
                {
                    // Read enters the member element and MoveToContent skips whitespace to its
                    // first child. Each child element is read as one List<T>, so its name must
                    // match what XmlSerializer expects, for example ArrayOfInt for List<int>. The
                    // loop stops at the member's end tag.
                    reader.Read();
                    reader.MoveToContent();
                    while (reader.NodeType == XmlNodeType.Element)
                    {
                        lists.Add((List<T>)serializer.Deserialize(reader));
                        // Deserialize leaves the reader after the element it consumed; this moves
                        // to the next sibling element or to the end tag.
                        reader.MoveToContent();
                    }
                }
            }
            return lists.ToArray();
        }

        /// <summary>
        /// 把对象写成XML文本
        /// </summary>
        public static string Serialize<T>(T obj)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // StringWriter reports UTF-16, so without this subclass the XML declaration would say
            // utf-16; here it says utf-8.
            using (StringWriter writer = new Utf8StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// 从文件读取对象
        /// </summary>
        public static T LoadFile<T>(string path)
        {
            return Deserialize<T>(File.ReadAllText(path, Encoding.UTF8));
        }

        /// <summary>
        /// 把对象写入文件，目录不存在时创建
        /// </summary>
        public static void SaveFile<T>(string path, T obj)
        {
            string dir = Path.GetDirectoryName(path);
            // For a bare file name GetDirectoryName returns an empty string, so nothing is
            // created; CreateDirectory does nothing for a directory that already exists.
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // new UTF8Encoding(false) writes the text without a byte order mark, matching the
            // utf-8 declaration.
            File.WriteAllText(path, Serialize(obj), new UTF8Encoding(false));
        }

        /// <summary>
        /// 声明为UTF-8的StringWriter
        /// </summary>
        class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
