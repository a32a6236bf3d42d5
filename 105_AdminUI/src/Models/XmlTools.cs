/*
 * Converts objects to and from XML strings with XmlSerializer: Serialize wraps any failure in a
 * new exception, while Deserialize swallows failures and returns the type's default.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace AdminUI.Models
{
    public static class XmlTools
    {
        public static string Serialize(object value)
        {
            if (value == null)
                return string.Empty;

            try
            {
                var xmlns = new XmlSerializerNamespaces();
                // An empty prefix-to-namespace pair stops the serializer from adding the xsi and
                // xsd namespace declarations to the root element.
                xmlns.Add(string.Empty, string.Empty);

                var xmlWriterSettings = new XmlWriterSettings
                {
                    Indent = true
                };

                var xmlSerializer = new XmlSerializer(value.GetType());

                // A StringWriter reports UTF-16, so the XML declaration says utf-16 regardless of
                // how the string is later saved.
                using (var stringWriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    var xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings);
                    xmlSerializer.Serialize(xmlWriter, value, xmlns);

                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred", ex);
            }
        }

        public static T Deserialize<T>(string xmlContents)
        {
            // Null, malformed or mismatched XML all end in the catch, so a reference type comes
            // back null and a value type comes back as its default.
            var result = default(T);

            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var reader = new StringReader(xmlContents))
                {
                    result = (T)xmlSerializer.Deserialize(reader);
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }
    }
}
