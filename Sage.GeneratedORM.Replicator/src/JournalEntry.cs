namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// What the RAM journal knows of one replicated row: its last seen version and the scan that saw it.
    /// </summary>
    public class JournalEntry
    {
        public JournalEntry(long rowVersion, long scanCount)
        {
            Set(rowVersion, scanCount);
        }

        public long RowVersion { get; private set; }

        public long ScanCount { get; private set; }

        public void Set(long rowVersion, long scanCount)
        {
            RowVersion = rowVersion;
            ScanCount = scanCount;
        }
    }
}
