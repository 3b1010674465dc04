using System.IO;
using System.Xml.Serialization;

namespace SaveSystem
{
    /// <summary>
    /// Turns saved objects into XML text and back, for both storage backends.
    /// </summary>
    public static class DataSerializer
    {
        public static string Serialize<T>(T data)
        {
            StringWriter writer=new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, data);
            return writer.ToString();
        }

        public static T Deserialize<T>(string text)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
        }
    }
}
