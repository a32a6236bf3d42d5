using System.Globalization;
using System.Xml;

namespace Sage.Xml
{
    /// <summary>
    /// Holds a copy of an XML definition (a task template) and writes attributes and elements
    /// into it at XPath locations; <see cref="ToString"/> gives the changed XML.
    /// </summary>
    public class XmlAttributeWriter
    {
        private readonly XmlDocument _document = new XmlDocument();

        public XmlAttributeWriter(string xml)
        {
            _document.LoadXml(xml);
        }

        /// <summary>
        /// Sets the attribute on the first element that the XPath selects, adding it if absent.
        /// </summary>
        public void WriteAttribute(string xpath, string name, string value)
        {
            ((XmlElement)SelectNode(xpath)).SetAttribute(name, value);
        }

        /// <summary>
        /// Appends an empty element of the given name to the first node that the XPath selects.
        /// </summary>
        public void CreateElement(string parentXPath, string name)
        {
            SelectNode(parentXPath).AppendChild(_document.CreateElement(name));
        }

        /// <summary>
        /// The XML with every change written so far.
        /// </summary>
        public override string ToString()
        {
            return _document.OuterXml;
        }

        private XmlNode SelectNode(string xpath)
        {
            XmlNode node = _document.SelectSingleNode(xpath);
            if (node == null)
            {
                throw new XmlException(string.Format(CultureInfo.InvariantCulture,
                    "No node matches '{0}' in {1}", xpath, _document.OuterXml));
            }
            return node;
        }
    }
}
