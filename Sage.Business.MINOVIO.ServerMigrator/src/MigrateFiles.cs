using System;
using System.Data;
using System.IO;

namespace Sage.Business.MINOVIO.ServerMigrator
{
    /// <summary>
    /// Copies an old server's files, or selected data folders, to their new place, writing each
    /// copied file to the journal. A moved data folder remembers where it came from.
    /// </summary>
    public class MigrateFiles
    {
        public enum DataMigrationProcessType
        {
            Validate,
            Migrate,
        }

        public event ProgressUpdateEventHandler ProgressUpdate;

        public string JournalFilePath { get; set; }

        /// <summary>Copies the old server's folder into this server's accounting folder.</summary>
        public void Migrate(string sourceServerPath)
        {
            Copy(sourceServerPath, Utility.DestinationServerLocation, "Migrating server files");
        }

        /// <summary>Copies each selected data folder (SelectColumn) from OldDataLocation to NewDataLocation.</summary>
        public void MigrateDataFolders(DataTable dataFolders, DataTable printerNameList, DataTable attachmentPathList, DataMigrationProcessType processType)
        {
            foreach (DataRow row in dataFolders.Rows)
            {
                if (!Convert.ToBoolean(row["SelectColumn"]))
                    continue;
                string oldPath = Convert.ToString(row["OldDataLocation"]);
                string newPath = Convert.ToString(row["NewDataLocation"]);
                if (processType == DataMigrationProcessType.Migrate)
                {
                    Copy(oldPath, newPath, "Migrating " + row["CompanyNameColumn"]);
                    File.WriteAllText(Path.Combine(newPath, Utility.OldServerLocationFile), oldPath);
                }
            }
        }

        /// <summary>Lists, for the selected data folders, the attachment folders they hold (one row each).</summary>
        public void PopulateAttachmentPathList(DataTable dataFolders, DataTable attachmentPathList)
        {
            foreach (DataRow row in dataFolders.Rows)
            {
                string attachments = Path.Combine(Convert.ToString(row["OldDataLocation"]), "Attachments");
                if (Convert.ToBoolean(row["SelectColumn"]) && Directory.Exists(attachments))
                {
                    DataRow path = attachmentPathList.NewRow();
                    path["SelectColumn"] = true;
                    path["OldAttachmentPath"] = attachments;
                    path["NewAttachmentPath"] = Path.Combine(Convert.ToString(row["NewDataLocation"]), "Attachments");
                    path["ApplicableDataFolders"] = row["CompanyNameColumn"];
                    attachmentPathList.Rows.Add(path);
                }
            }
        }

        private void Copy(string source, string destination, string step)
        {
            string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                string target = Path.Combine(destination, files[i].Substring(source.TrimEnd('\\', '/').Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(files[i], target, true);
                if (!string.IsNullOrEmpty(JournalFilePath))
                    File.AppendAllText(JournalFilePath, files[i] + " -> " + target + System.Environment.NewLine);
                ProgressUpdate?.Invoke(this, new ProgressUpdateEventArgs(step, "Copying " + files[i], i + 1, files.Length));
            }
        }
    }
}
