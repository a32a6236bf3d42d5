/*
 * Keeps a persistent log of synchronization runs in SyncLog.xml under the shared configuration
 * folder. UpdateSyncLog loads the whole log first. It then builds an entry from a Target and its
 * parent Targets, pulls table names out of the target's query, appends the entry and rewrites the
 * file. ReadLog and WriteLog build the same path, and each creates the folder if it is missing.
 * FindEntriesBySourceTableAndSourceDatabase searches a loaded log for entries that read a given
 * table from a given database.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Sage.Configuration;

namespace Sage.Business.Transportation
{
        public class SyncLog
        {
                private Collection<SyncLogEntry> _syncLogEntries = new Collection<SyncLogEntry>();


                public Collection<SyncLogEntry> SyncLogEntries
                {
                        get { return _syncLogEntries; }
                        set { _syncLogEntries = value; }
                }


                /// <summary>
                /// Database names are compared case-insensitively under the current culture, but
                /// table names must match exactly, as UpdateSyncLog stored them after trimming. The
                /// break adds an entry at most once, even if it lists the table twice. When nothing
                /// matches, the result is an empty collection, not null.
                /// </summary>
                public Collection<SyncLogEntry> FindEntriesBySourceTableAndSourceDatabase(string sourcetable, string sourcedatabase)
                {

                        Collection<SyncLogEntry> returnVal = new Collection<SyncLogEntry>();
                        foreach (SyncLogEntry entry in SyncLogEntries)
                        {
                                if (string.Compare(entry.SourceDatabase, sourcedatabase, true) == 0)
                                {
                                        foreach (SourceTable sourcetablename in entry.SourceTables)
                                        {
                                                if (sourcetablename.Name == sourcetable)
                                                {
                                                        returnVal.Add(entry);
                                                        break;
                                                }
                                        }
                                }
                        }
                        return returnVal;

                }


                /// <summary>
                /// target.SourceDatabase and target.TargetDatabase are ids that must exist in
                /// parent's DatabaseCollection. Otherwise FindDatabase returns null and the
                /// property reads below throw. The entry keeps both the resolved names and types
                /// and the raw ids.
                /// </summary>
                public static void UpdateSyncLog(Target target, Targets parent, string mapFile)
                {
                        SyncLog log = ReadLog();
                        SyncLogEntry entry = new SyncLogEntry();
                        Database Sdb = parent.FindDatabase(target.SourceDatabase);
                        Database Tdb = parent.FindDatabase(target.TargetDatabase);
                        entry.TargetDatabase = Tdb.DatabaseName;
                        entry.TargetDatabaseType = Tdb.DatabaseType;
                        entry.SourceDatabase = Sdb.DatabaseName;
                        entry.SourceDatabaseType = Sdb.DatabaseType;
                        entry.SyncQuery = target.SynchronizationQuery;
                        entry.TargetId = target.TargetDatabase;
                        entry.SourceId = target.SourceDatabase;
                        entry.MapFile = mapFile;
                        entry.TargetTable = target.Table;
                        // Captures the comma-separated list that follows " FROM " and runs either
                        // to the end of the query or up to " WHERE". For "SELECT a FROM Orders,
                        // Items WHERE x=1" the group is "Orders, Items", which gives the tables
                        // "Orders" and "Items". A query that fits neither form leaves SourceTables
                        // empty.
                        Regex reg = new Regex(@"(?i)[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*)\Z|[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*) WHERE");
                        Match m = reg.Match(target.Query);
                        if (m.Success)
                        {
                                string[] tables = m.Groups["tables"].Value.Split(',');
                                foreach (string table in tables)
                                {
                                        SourceTable sourcetable = new SourceTable();
                                        sourcetable.Name = table.Trim();
                                        entry.SourceTables.Add(sourcetable);
                                }
                        }
                        log.SyncLogEntries.Add(entry);
                        // Saves the complete log, including every entry read at the start, over
                        // the existing file.
                        WriteLog(log);
                }


                public static SyncLog ReadLog()
                {
                        // ReadLog and WriteLog must build the same path so that a log written by
                        // one can be read back by the other.
                        string dir = string.Format(CultureInfo.CurrentCulture, @"{0}\ELNETIA\Synchronization", LibraryManager.SharedConfigLocation);
                        string filename = Path.Combine(dir, "SyncLog.xml");
                        // The folder is created even when only reading, so a first run finds it
                        // already in place.
                        if (!Directory.Exists(dir))
                        {
                                Directory.CreateDirectory(dir);
                        }
                        // If no file exists yet, the caller gets an empty log rather than null.
                        SyncLog returnVal = new SyncLog();
                        if (File.Exists(filename))
                        {
                                XmlSerializer serializer = new XmlSerializer(typeof(SyncLog));
                                XmlTextReader reader = new XmlTextReader(filename);
                                reader.XmlResolver = null;
                                returnVal = serializer.Deserialize(reader) as SyncLog;
                                reader.Close();
                        }
                        return returnVal;
                }

                public static void WriteLog(SyncLog log)
                {
                        string dir = string.Format(CultureInfo.CurrentCulture, @"{0}\ELNETIA\Synchronization", LibraryManager.SharedConfigLocation);
                        string filename = Path.Combine(dir, "SyncLog.xml");
                        if (!Directory.Exists(dir))
                        {
                                Directory.CreateDirectory(dir);
                        }
                        XmlSerializer serializer = new XmlSerializer(typeof(SyncLog));
                        // The encoding is named in the XML declaration, and ReadLog's reader uses
                        // that declaration to decode the file.
                        XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.Default);
                        serializer.Serialize(writer, log);
                        writer.Close();
                }
        }

}
