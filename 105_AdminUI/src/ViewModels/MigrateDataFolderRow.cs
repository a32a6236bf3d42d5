namespace AdminUI.ViewModels
{
    /// <summary>A data folder of the company list and where a migration moves it.</summary>
    public class MigrateDataFolderRow
    {
        public MigrateDataFolderRow(string name, string description, string oldPath)
        {
            Name = name;
            Description = description;
            OldPath = oldPath;
        }

        public bool Selected { get; set; } = true;

        /// <summary>The company's name.</summary>
        public string Name { get; }

        public string Description { get; }

        public string OldPath { get; }

        public string NewPath { get; set; }

        /// <summary>True once the folder's attachment paths have been read for the migration.</summary>
        public bool AttachmentsRetreived { get; set; }

        /// <summary>True once the folder's macro printer names have been read for the migration.</summary>
        public bool MacrosRetreived { get; set; }
    }
}
