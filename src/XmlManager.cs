using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// XML 存取: objects to and from XML text (XmlSerializer), and a file's text read or written.
/// </summary>
public static class XmlManager
{
    public static string SerializedObject(object pObject, Type ty)
    {
        MemoryStream stream = new MemoryStream();
        XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false));
        new XmlSerializer(ty).Serialize(writer, pObject);
        writer.Flush();
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    public static object DeserializedObject(string pXmlizedString, Type ty)
    {
        using (StringReader reader = new StringReader(pXmlizedString))
        {
            return new XmlSerializer(ty).Deserialize(reader);
        }
    }

    /// <summary>
    /// The file's text, "" when there is no file.
    /// </summary>
    public static string LoadXML(string path)
    {
        if (!File.Exists(path))
        {
            return "";
        }
        return File.ReadAllText(path);
    }

    public static void CreateXML(string path, string data)
    {
        File.WriteAllText(path, data);
    }
}
