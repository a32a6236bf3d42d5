namespace AdminUI.Models
{
    /// <summary>A company of a backup and whether a restore brings it back.</summary>
    public class CompanyRestoreOptions
    {
        public string CompanyName { get; set; }

        /// <summary>The company's folder in the backup (CompanyData\...).</summary>
        public string BackupFolder { get; set; }

        /// <summary>Where the data folder is restored to.</summary>
        public string FolderPath { get; set; }

        public string DatabaseName { get; set; }

        public bool Restore { get; set; }
    }
}
