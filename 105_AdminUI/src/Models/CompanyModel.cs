using Sage.Business.ELNETIA;
using Sage.GeneratedORM.Replicator;

namespace AdminUI.Models
{
    /// <summary>
    /// A company as the administrator shows it: its data folder from the company list and, when it
    /// is replicated, its settings in the configuration database.
    /// </summary>
    public class CompanyModel
    {
        public CompanyModel()
        {
        }

        public CompanyModel(CompanyAndFolderClass company)
        {
            CompanyName = company.CompanyName;
            Description = company.Description ?? string.Empty;
            PervasiveDataFolder = company.DataFolderPath;
            IsInCompanyList = true;
        }

        public string CompanyName { get; set; }

        public string Description { get; set; } = string.Empty;

        public string PervasiveDataFolder { get; set; }

        public BackupOption BackupOption { get; set; }

        /// <summary>True when backups take the company's database.</summary>
        public bool Backup => BackupOption != BackupOption.No;

        public bool IsInCompanyList { get; set; }

        /// <summary>The replication settings; null when the company is not replicated.</summary>
        public Database_Setting DatabaseSetting { get; set; }

        public bool IsInDatabase => DatabaseSetting != null;

        public string DatabaseName => DatabaseSetting?.DatabaseName;

        public ReplicationState ReplicationState { get; set; }

        public string ReplicationMode { get; set; } = "None";

        public bool RunAsUserPassEnabled { get; set; }

        public string RunAsUserName { get; set; }

        public string RunAsPassword { get; set; }
    }
}
