using System;

namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// The progress of a table's current replication.
    /// </summary>
    public class Table_Status
    {
        public ProgressState Status { get; set; }

        public long? CurrentStep { get; set; }

        public long? TotalSteps { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string Information { get; set; }
    }
}
