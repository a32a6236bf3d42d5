using System.Xml;

namespace Sage.Xml
{
    /// <summary>
    /// Adds XML given as text to an <see cref="XmlDocument"/>, as a task writes its policies
    /// into its task element.
    /// </summary>
    public class XmlDocumentBuilder
    {
        private readonly XmlDocument _document;

        public XmlDocumentBuilder(XmlDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Parses the XML (one or more elements) in the context of the document and appends
        /// the elements to the parent.
        /// </summary>
        public void AddElementsFromXml(XmlElement parent, string xml)
        {
            XmlDocumentFragment fragment = _document.CreateDocumentFragment();
            fragment.InnerXml = xml;
            parent.AppendChild(fragment);
        }
    }
}
