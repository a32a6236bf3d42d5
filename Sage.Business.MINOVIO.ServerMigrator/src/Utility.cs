using System.IO;
using Sage.Configuration;

namespace Sage.Business.MINOVIO.ServerMigrator
{
    /// <summary>
    /// The places a migration works with: this server's accounting folder (where a migration
    /// moves to), its Migration folder of journals, and the old location a moved data folder remembers.
    /// </summary>
    public static class Utility
    {
        public const string OldServerLocationFile = "OldServerLocation.txt";

        public enum ServerLocationTypeEnum
        {
            Old,
            New,
        }

        public static string DestinationServerLocation
        {
            get { return Paths.Accounting.ApplicationDataFolder; }
        }

        private static string MigrationFolder
        {
            get { return Path.Combine(DestinationServerLocation, "Migration"); }
        }

        public static void CreateDefaultMigrationFolder()
        {
            Directory.CreateDirectory(MigrationFolder);
        }

        public static string GetDefaultMigrationJournalPath(string name)
        {
            return Path.Combine(MigrationFolder, name + ".txt");
        }

        /// <summary>The folder a data folder was moved from; empty when it was not moved.</summary>
        public static string ReadOldServerLocation(string dataFolderPath)
        {
            string file = Path.Combine(dataFolderPath, OldServerLocationFile);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        }
    }
}
