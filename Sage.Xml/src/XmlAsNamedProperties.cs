using System;
using System.Xml;
using Sage.Reflection;

namespace Sage.Xml
{
    /// <summary>
    /// Named properties kept as XML, such as the extended XML of a message type descriptor:
    /// each child element of the root is a property, its name the property name and its text
    /// the value, e.g. &lt;Properties&gt;&lt;Folder&gt;c:\data&lt;/Folder&gt;&lt;/Properties&gt;.
    /// </summary>
    public class XmlAsNamedProperties : INamedProperty
    {
        private const string RootName = "Properties";
        private XmlDocument _document = new XmlDocument();

        /// <summary>
        /// The properties as XML. Setting null or an empty string leaves no properties.
        /// </summary>
        public string Xml
        {
            get { return _document.DocumentElement == null ? string.Empty : _document.OuterXml; }
            set
            {
                XmlDocument document = new XmlDocument();
                if (!string.IsNullOrEmpty(value))
                    document.LoadXml(value);
                _document = document;
            }
        }

        public bool HasProperty(string name)
        {
            return FindProperty(name) != null;
        }

        /// <summary>
        /// The text of the named property, or null when there is no such property.
        /// </summary>
        public object GetPropertyValue(string name)
        {
            XmlElement property = FindProperty(name);
            return property == null ? null : property.InnerText;
        }

        /// <summary>
        /// Sets the property's text to the value's string form, adding the property if absent.
        /// </summary>
        public void SetPropertyValue(string name, object value)
        {
            if (_document.DocumentElement == null)
                _document.AppendChild(_document.CreateElement(RootName));

            XmlElement property = FindProperty(name);
            if (property == null)
                property = (XmlElement)_document.DocumentElement.AppendChild(_document.CreateElement(name));
            property.InnerText = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private XmlElement FindProperty(string name)
        {
            if (_document.DocumentElement == null)
                return null;

            foreach (XmlNode child in _document.DocumentElement.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                    return (XmlElement)child;
            }
            return null;
        }
    }
}
