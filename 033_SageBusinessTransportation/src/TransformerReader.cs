/*
 * Loads a Transformers list from an XML file. Unlike SchemaMapManager.Read, the argument must be a
 * path and is never parsed as XML text.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Sage.Business.Transportation
{
    public static class TransformerReader
    {
        public static Transformers Read(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Transformers));
            XmlTextReader reader = new XmlTextReader(filename);
            reader.XmlResolver = null;
            Transformers returnVal = serializer.Deserialize(reader) as Transformers;
            reader.Close();
            return returnVal;
        }
    }
}
