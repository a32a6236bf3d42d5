/*
 * The ways a table is replicated; Read parses one from each Table_Setting row.
 */
namespace Sage.GeneratedORM.Replicator
{
    public enum ReplicationMethod
    {
        BulkCopy,
        RAMJournal,
        SQLJournal,
        DynamicTable,
    }
}
