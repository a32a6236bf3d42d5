using System.Globalization;
using System.Xml;
using System.Xml.XPath;

namespace Sage.Xml
{
    /// <summary>
    /// Reads attributes of the current node of an <see cref="XPathNodeIterator"/>, as the task
    /// folders do with their TaskInfo definitions.
    /// </summary>
    public static class XPathHelper
    {
        /// <summary>
        /// The value of the named attribute of the iterator's current node.
        /// </summary>
        /// <exception cref="XmlException">The node has no attribute of that name.</exception>
        public static string GetRequiredAttribute(XPathNodeIterator iterator, string name)
        {
            XPathNavigator navigator = iterator.Current.Clone();
            if (!navigator.MoveToAttribute(name, string.Empty))
            {
                throw new XmlException(string.Format(CultureInfo.InvariantCulture,
                    "The required attribute '{0}' is missing from the element '{1}'.", name, iterator.Current.Name));
            }
            return navigator.Value;
        }

        /// <summary>
        /// Whether the iterator's current node has the named attribute.
        /// </summary>
        public static bool AttributeExists(XPathNodeIterator iterator, string name)
        {
            return iterator.Current.Clone().MoveToAttribute(name, string.Empty);
        }
    }
}
