/*
 * Holds the backup settings and turns them into XML text and back with XmlSerializer, which covers
 * the public read-write properties; the caller decides where the text is kept.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace AdminUI.Models
{
    /// <summary>
    /// Where backups go, what else they take, and how the last one ended (Accounting\Misc\BackupSettings.xml).
    /// </summary>
    public class BackupSettings
    {
        public string BackupFolder { get; set; }

        /// <summary>
        /// Starts empty, so a new instance serializes with empty lists rather than none.
        /// </summary>
        public Collection<string> AdditionalFolders { get; set; } = new Collection<string>();

        public Collection<string> AdditionalFiles { get; set; } = new Collection<string>();

        /// <summary>
        /// Nullable, so settings with no backup recorded carry no date.
        /// </summary>
        public DateTime? LastBackup { get; set; }

        public BackupResult LastResult { get; set; }

        public string Serialize()
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(BackupSettings)).Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// XmlSerializer throws InvalidOperationException when the text is not a BackupSettings
        /// document, and StringReader throws on null text.
        /// </summary>
        public static BackupSettings Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (BackupSettings)new XmlSerializer(typeof(BackupSettings)).Deserialize(reader);
            }
        }
    }
}
