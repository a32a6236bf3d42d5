using System.Xml;

namespace Sage.LinkedSourceCodeFiles
{
  internal static class XmlNodeExtensions
  {
    /// <summary>
    /// The value of the attribute <paramref name="name"/>, or null when the node has none.
    /// </summary>
    public static string GetStringAttributeValue(this XmlNode node, string name)
    {
      XmlAttribute attribute = node.Attributes[name];
      return attribute == null ? null : attribute.Value;
    }
  }
}
