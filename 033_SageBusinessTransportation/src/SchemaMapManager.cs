/*
 * Loads and saves a Targets schema map with XmlSerializer: from a file path or from raw XML text,
 * and out to a file or to a string. Read tries its argument as a path first and falls back to
 * parsing it as XML, so one call accepts either form. Both writers use Encoding.Default.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace Sage.Business.Transportation
{
    public static class SchemaMapManager
    {
        public static Targets Read(string filename)
        {
            if (File.Exists(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Targets));
                XmlTextReader reader = new XmlTextReader(filename);
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // map refers to.
                reader.XmlResolver = null;
                Targets returnVal = serializer.Deserialize(reader) as Targets;
                reader.Close();
                return returnVal;
            }
            else
                return ReadFromXml(filename);
        }


        public static Targets ReadFromXml(string xml)
        {
            // The text is parsed as text, so an encoding named in its declaration does not decode
            // it again.
            XmlSerializer serializer = new XmlSerializer(typeof(Targets));
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            reader.XmlResolver = null;
            Targets returnVal = serializer.Deserialize(reader) as Targets;
            reader.Close();
            return returnVal;
        }


        public static void Write(string filename, Targets t)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Targets));
            XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.Default);
            serializer.Serialize(writer, t);
            writer.Close();
        }


        public static string Write(Targets t)
        {
            MemoryStream stream = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(typeof(Targets));
            XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.Default);
            serializer.Serialize(writer, t);

            // Serializing leaves the stream position at the end, so without rewinding ReadToEnd
            // would return an empty string.
            stream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(stream, System.Text.Encoding.Default);
            string returnVal = reader.ReadToEnd();
            // Closing the writer also closes the memory stream, so this must come after the text
            // has been read back.
            writer.Close();
            return returnVal;
        }

    }
}
