using System.Globalization;
using System.Xml;

namespace Sage.Xml
{
    /// <summary>
    /// Reads attributes of an <see cref="XmlNode"/>, as the task policies do with their policy
    /// elements.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// The value of the node's named attribute.
        /// </summary>
        /// <exception cref="XmlException">The node has no attribute of that name.</exception>
        public static string GetRequiredAttribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            if (attribute == null)
            {
                throw new XmlException(string.Format(CultureInfo.InvariantCulture,
                    "The required attribute '{0}' is missing from the element '{1}'.", name, node.Name));
            }
            return attribute.Value;
        }

        /// <summary>
        /// Whether the node has the named attribute.
        /// </summary>
        public static bool AttributeExists(XmlNode node, string name)
        {
            return node.Attributes != null && node.Attributes[name] != null;
        }
    }
}
