/*
 * One record in the sync log, holding the source and target database names and types, their map
 * ids, the map file, the target table, the synchronization query and the source tables parsed from
 * the target query. The scalar values serialize as attributes, and SourceTables serializes as
 * child elements.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
namespace Sage.Business.Transportation
{
        public class SyncLogEntry
        {
                /// <summary>
                /// These fields default to null, so attributes missing from SyncLog.xml read back
                /// as null, unlike the map classes, which default to "".
                /// </summary>
                string _sourceDatabase;
                string _targetTable;


                string _targetDatabase;
                string _sourceDatabaseType;
                string _targetDatabaseType;
                string _syncQuery;
                string _mapFile;
                /// <summary>
                /// The ids are Database.Id values from the map, while SourceDatabase and
                /// TargetDatabase hold the resolved database names.
                /// </summary>
                string _targetId;
                string _sourceId;
                Collection<SourceTable> _sourceTables = new Collection<SourceTable>();


                [XmlAttribute]
                public string MapFile
                {
                        get { return _mapFile; }
                        set { _mapFile = value; }
                }

                /// <summary>
                /// FindEntriesBySourceTableAndSourceDatabase compares this value
                /// case-insensitively.
                /// </summary>
                [XmlAttribute]
                public string SourceDatabase
                {
                        get { return _sourceDatabase; }
                        set { _sourceDatabase = value; }
                }

                [XmlAttribute]
                public string TargetDatabase
                {
                        get { return _targetDatabase; }
                        set { _targetDatabase = value; }
                }

                [XmlAttribute]
                public string SourceDatabaseType
                {
                        get { return _sourceDatabaseType; }
                        set { _sourceDatabaseType = value; }
                }

                [XmlAttribute]
                public string TargetDatabaseType
                {
                        get { return _targetDatabaseType; }
                        set { _targetDatabaseType = value; }
                }



                [XmlAttribute]
                public string TargetTable
                {
                        get { return _targetTable; }
                        set { _targetTable = value; }
                }

                [XmlAttribute]
                public string SyncQuery
                {
                        get { return _syncQuery; }
                        set { _syncQuery = value; }
                }

                [XmlAttribute]
                public string TargetId
                {
                        get { return _targetId; }
                        set { _targetId = value; }
                }

                [XmlAttribute]
                public string SourceId
                {
                        get { return _sourceId; }
                        set { _sourceId = value; }
                }


                /// <summary>
                /// Get-only: XmlSerializer fills it by adding to this instance, and callers add to
                /// it directly, so the collection itself is never replaced.
                /// </summary>
                public Collection<SourceTable> SourceTables
                {
                        get { return _sourceTables; }
                }

        }

}
