/*
 * The replication states a company can be in, kept in CompanyModel.ReplicationState.
 */
namespace AdminUI.Models
{
    public enum ReplicationState
    {
        None,
        Stopped,
        Scheduled,
        Starting,
        Initializing,
        Replicating,
    }
}
