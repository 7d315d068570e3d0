using System.IO;
using System.Xml.Serialization;

namespace CDSystem.Main.ViewManager.CommandViewModel
{
    /// <summary>
    /// XML serialization of view models to and from a string or a file. The names are spelt as the callers spell them;
    /// each does its work through one of the two string methods or the two file methods.
    /// </summary>
    public static class SerializeUnits
    {
        /// <summary>
        /// The object as an XML string.
        /// </summary>
        public static string Serialize<T>(T obj)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Writes the object as XML to the file, replacing it if it exists.
        /// </summary>
        public static void Serialize<T>(T obj, string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Reads an object from an XML file.
        /// </summary>
        public static T DeSerialize<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Reads an object from an XML string.
        /// </summary>
        public static T DeSerializeXml<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads an object from an XML string; obj only gives the type.
        /// </summary>
        public static T Desrialize<T>(T obj, string xml)
        {
            return DeSerializeXml<T>(xml);
        }

        public static string SerializeXml<T>(T obj)
        {
            return Serialize(obj);
        }
    }
}
