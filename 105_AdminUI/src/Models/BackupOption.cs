namespace AdminUI.Models
{
    /// <summary>What a backup takes of a company's data folder (its backup.txt says which).</summary>
    public enum BackupOption
    {
        Yes,
        No,
        Partial,
    }
}
