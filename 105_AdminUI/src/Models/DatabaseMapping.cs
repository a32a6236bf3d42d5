/*
 * Holds company-to-database mappings as an XML-serializable collection whose root element is
 * DatabaseMappings; both directions go through XmlTools.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace AdminUI.Models
{
    [XmlRoot("DatabaseMappings")]
    public class DatabaseMappings : Collection<DatabaseMapping>
    {
        public static DatabaseMappings Deserialize(string xmlContents)
        {
            // Malformed or null XML yields null instead of an exception, so callers must check the
            // result.
            return XmlTools.Deserialize<DatabaseMappings>(xmlContents);
        }

        public string Serialize()
        {
            return XmlTools.Serialize(this);
        }
    }

    public class DatabaseMapping
    {
        public string CompanyName { get; set; }
        public string FolderPath { get; set; }
        public string BackupFolder { get; set; }
        public string DatabaseName { get; set; }
    }
}
