/*
 * Describes one migration or synchronization job in a schema map. It names the source and target
 * databases by Database id and gives the target table, the queries involved, how conflicts are
 * handled and the field mappings. Targets holds these jobs in TargetCollection.
 * SyncLog.UpdateSyncLog reads Query to find the source tables and copies SynchronizationQuery into
 * the log.
 */
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace Sage.Business.Transportation
{
    public sealed class Target
    {
        /// <summary>
        /// Both enums are serialized by member name, so renaming a member breaks existing map
        /// files.
        /// </summary>
        public enum MigrationType
        {
            MigrateData,
            SynchronizeData
        };

        public enum ConflictResolution
        {
            DontCheckForConflicts,
            UpdateConflictingData,
            LeaveTargetAlone
        };

        #region members

        private string _name = "";
        private string _targetDatabase = "";
        private string _sourceDatabase = "";
        private string _table = "";
        private string _query = "";
        private string _syncQuery = "";
        private string _conflictQuery = "";
        /// <summary>
        /// The enum fields start at their first member, DontCheckForConflicts and MigrateData, when
        /// the map leaves out the attribute.
        /// </summary>
        private ConflictResolution _conflictResolution;
        private MigrationType _migrationType;
        private string _rowCheckerTypeAndAssembly = "";
        private Collection<TargetField> _fields = new Collection<TargetField>();

        #endregion

        public Target()
        {
        }

        /// <summary>
        /// Get-only, so XmlSerializer adds TargetField elements to this existing collection while
        /// reading.
        /// </summary>
        public Collection<TargetField> FieldCollection
        {
            get { return _fields; }
        }

        [XmlAttribute]
        public string RowChecker
        {
            get { return _rowCheckerTypeAndAssembly; }
            set { _rowCheckerTypeAndAssembly = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        /// <summary>
        /// Holds a Database.Id, which Targets.FindDatabase resolves, not a database name.
        /// </summary>
        [XmlAttribute]
        public string TargetDatabase
        {
            get { return _targetDatabase; }
            set { _targetDatabase = value; }
        }

        [XmlAttribute]
        public string SourceDatabase
        {
            get { return _sourceDatabase; }
            set { _sourceDatabase = value; }
        }

        [XmlAttribute]
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        /// <summary>
        /// SyncLog.UpdateSyncLog pulls the table list after FROM out of this text.
        /// </summary>
        [XmlAttribute]
        public string Query
        {
            get { return _query; }
            set { _query = value; }
        }

        /// <summary>
        /// Copied unchanged into SyncLogEntry.SyncQuery.
        /// </summary>
        [XmlAttribute]
        public string SynchronizationQuery
        {
            get { return _syncQuery; }
            set { _syncQuery = value; }
        }

        [XmlAttribute]
        public string ConflictQuery
        {
            get { return _conflictQuery; }
            set { _conflictQuery = value; }
        }

        [XmlAttribute]
        public MigrationType TypeOfMigration
        {
            get { return _migrationType; }
            set { _migrationType = value; }
        }

        [XmlAttribute]
        public ConflictResolution ConflictResolutionChoice
        {
            get { return _conflictResolution; }
            set { _conflictResolution = value; }
        }
    }
}
