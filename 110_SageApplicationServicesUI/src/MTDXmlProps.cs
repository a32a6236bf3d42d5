/*
 * Converts between message type descriptor XML and named properties. GetNamedProps exposes a
 * descriptor's extended XML as properties for the targets to read, and MakeMessage builds a
 * descriptor for an ID from such properties.
 */
using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
    /// <summary>
    /// Summary description for MTDXmlProps.
    /// </summary>
    public class MTDXmlProps
    {
        public static Sage.Xml.XmlAsNamedProperties GetNamedProps(string mtd)
        {
            IMessageTypeDescriptor mtd1 = new MessageTypeDescriptor();
            mtd1.Xml = mtd;

            Sage.Xml.XmlAsNamedProperties namedProps = new Sage.Xml.XmlAsNamedProperties();
            namedProps.Xml = mtd1.ExtendedXml;

            return namedProps;
        }

        public static string MakeMessage(string messageID, Sage.Xml.XmlAsNamedProperties props)
        {
            IMessageTypeDescriptor mtd = new MessageTypeDescriptor(messageID);
            mtd.ExtendedXml = props.Xml;

            return mtd.Xml;
        }
    }
}
