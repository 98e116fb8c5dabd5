using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads an object from the XML text of a string table (element names = field names).
/// </summary>
public static class XMlDesSer
{
    public static T XmlDeserialize<T>(string xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
