using System.Xml;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Reads text by XPath from the XML file it is given.
    /// </summary>
    public class TextService
    {
        private XmlDocument _document = new XmlDocument();

        public TextService(string path)
        {
            _document.Load(path);
        }

        /// <summary>
        /// The text of the first node the XPath selects; empty when none.
        /// </summary>
        public string GetText(string xpath)
        {
            XmlNode node = _document.SelectSingleNode(xpath);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
