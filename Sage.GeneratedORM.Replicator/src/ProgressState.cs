/*
 * The states a table's current replication can report through Table_Status.
 */
namespace Sage.GeneratedORM.Replicator
{
    public enum ProgressState
    {
        Running,
        Complete,
        Error,
    }
}
