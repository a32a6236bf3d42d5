/*
 * Synchronizes one record between a source and a target database. SyncTables substitutes key
 * values into the map's query, reads at most one row from each side, and then deletes, inserts or
 * updates the target row. The target query is the same text with its FROM table swapped for the
 * target table, done by a regex whose evaluator reads _currentTarget, so that field must be set
 * before GetTargetTable runs. Field values flow from the source row through MapRow and
 * GetSourceFields, which apply transformers looked up by name. The caller fills Transformers and
 * Connections; the engine only reads them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
    /// <summary>
    /// Main Business Logic for migrating Data, this Object can be used directly but its not recommended
    /// </summary>
    internal sealed class SynchronizationEngine
    {
        /// <summary>
        /// Set by Initialize; within this class it is only exposed through the Map property.
        /// </summary>
        Targets _map;
        /// <summary>
        /// Target of the SyncTables call in progress; TableReplacer reads it because a
        /// MatchEvaluator receives only the match.
        /// </summary>
        Target _currentTarget;
        /// <summary>
        /// Keyed by the transformer name stored on TargetField and SourceField; a name missing here
        /// means the value bypasses transformation.
        /// </summary>
        Dictionary<string, ITransformer> _transformers;
        /// <summary>
        /// Keyed by database id; Target.SourceDatabase and Target.TargetDatabase must both be keys
        /// here, or the indexer throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, IConnectionInfo> _connections;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public SynchronizationEngine()
        {
            _transformers = new Dictionary<string, ITransformer>();
            _connections = new Dictionary<string, IConnectionInfo>();
        }

        #region Properties
        /// <summary>
        /// A dictionary containing the existing transformers
        /// </summary>
        public Dictionary<string, ITransformer> Transformers
        {
            get { return _transformers; }
        }

       /// <summary>
        /// The Map that was fed to the Migrator
        /// </summary>

        public Targets Map
        {
            get { return _map; }
        }
        /// <summary>
        /// A list of database connections
        /// </summary>
        public Dictionary<string, IConnectionInfo> Connections
        {
            get { return _connections; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the Migrator to Migrate Data
        /// </summary>
        public void Initialize(Targets map)
        {
            _map = map;
        }

        public void SyncTables(Target target, Dictionary<string, string> keys, InstructionType type)
        {

            _currentTarget = target;

            string synchronizationQuery = target.SynchronizationQuery;

            // Replace the _? with keys

            foreach ( string key in keys.Keys )
            {
                // Each key K replaces every "@K" in the query with its value, quotes doubled; e.g.
                // key Sage_ID with value O'Neil turns "@Sage_ID" into "O''Neil". Any quotes around
                // the value must already be in the query text.
                string parameter = string.Format(CultureInfo.CurrentCulture, "@{0}", key);

                synchronizationQuery = synchronizationQuery.Replace(parameter, EscapeValue(keys[key]));
            }

            // Grab a Source DataTable

            string targetQuery = "";
            DataTable sourceTable = GetSourceTable(target, synchronizationQuery);
            DataTable targetTable = GetTargetTable(target, synchronizationQuery, out targetQuery);

            // Both tables hold zero or one row, since the readers throw on more. No row on either
            // side does nothing; a target row without a source row is deleted; a source row
            // without a target row is inserted; a row on both sides is updated.
            if (sourceTable.Rows.Count == 0)
            {
                // Possible Delete.
                if (targetTable.Rows.Count != 0)
                {
                    ExecuteDelete(target, keys);
                }
            }
            else
            {
                if (targetTable.Rows.Count == 0)
                {
                    // Do Insert
                    ExecuteInsert(targetQuery, sourceTable, targetTable, target);
                }
                else
                {
                    ExecuteUpdate(targetQuery, sourceTable, targetTable, target);
                    // Update.
                }
            }
        }

        private static string EscapeValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL string literal;
            // null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        private void ExecuteInsert(string targetQuery, DataTable sourceTable, DataTable targetTable, Target target)
        {
            // A blank row is added first because RunFieldMap always writes into Rows[0]; without
            // it that index would not exist.
            DataRow insertRow = targetTable.NewRow();

            targetTable.Rows.Add(insertRow);

            RunFieldMap(sourceTable, targetTable, target.FieldCollection);


            DataAccessor accessor = new DataAccessor(Connections[target.TargetDatabase]);

            accessor.UpdateFromDataTable(targetQuery, targetTable);
        }

        private void ExecuteUpdate(string targetQuery, DataTable sourceTable, DataTable targetTable, Target target)
        {
            // Overwrites the existing row at Rows[0], which GetTargetTable guarantees is the only
            // one.
            RunFieldMap(sourceTable, targetTable, target.FieldCollection);

            DataAccessor accessor = new DataAccessor(Connections[target.TargetDatabase]);

            accessor.UpdateFromDataTable(targetQuery, targetTable);
        }

        private void ExecuteDelete(Target target, Dictionary<string, string> keys)
        {
            // Run Delete Query string.
            DataAccessor accessor = new DataAccessor(Connections[target.TargetDatabase]);
            
            // One equality test per key, joined with AND in dictionary order; keys {Sage_ID: "7",
            // C1: "A"} give "delete from T where Sage_ID='7' AND C1='A'", with T the target table.
            string query = string.Format(CultureInfo.CurrentCulture, "delete from {0} where ", target.Table);

            List<string> values = new List<string>();

            foreach ( string key in keys.Keys )
            {
                values.Add(string.Format(CultureInfo.CurrentCulture, "{0}='{1}'", key, EscapeValue(keys[key])));
            }
            query = query + string.Join(" AND ", values.ToArray());

            accessor.ExecuteNonQueryCommand(query);
            
        }

        private void RunFieldMap(DataTable source, DataTable target, Collection<TargetField> fieldCollection)
        {
            // The source holds at most one row, so this loop runs at most once, always into the
            // first target row.
            foreach (DataRow sourceRow in source.Rows)
            {
                MapRow(sourceRow, target.Rows[0], fieldCollection);
            }
        }

        /// <summary>
        /// Sets the mapped fields of <paramref name="row"/> from <paramref name="sourceRow"/>, through their transformers.
        /// </summary>
        internal void MapRow(DataRow sourceRow, DataRow row, Collection<TargetField> fieldCollection)
        {
                foreach (TargetField field in fieldCollection)
                {
                    if (field.Mapped)
                    {

                        // With a registered transformer the field receives its result over all
                        // source values; otherwise only the first source value is copied, so such
                        // a field needs at least one source field.
                        if (_transformers.ContainsKey(field.Transformer))
                        {

                            ITransformer transformer = _transformers[field.Transformer];
                            row[field.Name] = transformer.Transform( field.TransformerParams, 
                                                                     GetSourceFields(field.SourceCollection, sourceRow));
                        }
                        else
                        {
                            row[field.Name] = GetSourceFields(field.SourceCollection, sourceRow)[0];
                        }
                    }
                }
        }

        private object[] GetSourceFields(Collection<SourceField> sourceFields, DataRow sourceRow)
        {
            List<object> foundParameters = new List<object>();

            foreach (SourceField sourceField in sourceFields)
            {
                if ( Transformers.ContainsKey(sourceField.Transformer) )
                {
                    // Each source value is transformed on its own, passed as a one-element array,
                    // before being collected; the array keeps SourceCollection order for the
                    // field-level transformer.
                    foundParameters.Add(Transformers[sourceField.Transformer].Transform(sourceField.TransformerParams, new object[]{sourceRow[sourceField.Name]}));
                }
                else
                {
                    foundParameters.Add(sourceRow[sourceField.Name]);
                }
            }

            return foundParameters.ToArray();
        }
        private DataTable GetSourceTable(Target target, string syncquery)
        {
            DataAccessor accessor = new DataAccessor(Connections[target.SourceDatabase]);

            DataTable result = accessor.GetDataTable(syncquery);

            // More than one row means the query does not identify a single record, which the
            // delete, insert and update choice in SyncTables cannot handle.
            if (result.Rows.Count > 1)
            {
                throw new DataException(Migration.TooManyRows);
            }
            return result; // Ok

        }

        private DataTable GetTargetTable(Target target, string syncquery, out string targetQuery)
        {
            // Matches a FROM clause either at the end of the text or followed by WHERE, capturing
            // the table list; e.g. "select * FROM src WHERE id='7'" captures "src".
            System.Text.RegularExpressions.Regex expression = new System.Text.RegularExpressions.Regex(@"(?i)[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*)\Z|[ ]+FROM[ ]+(?'tables'[a-zA-Z0-9_/'\| ,]*) WHERE");

            System.Text.RegularExpressions.MatchEvaluator replacer = new System.Text.RegularExpressions.MatchEvaluator(TableReplacer);

            // Only the first match is replaced; with Table "dst" the example above becomes "select
            // * FROM dst WHERE id='7'".
            targetQuery = expression.Replace(syncquery, replacer, 1);


            DataAccessor accessor = new DataAccessor(Connections[target.TargetDatabase]);

            DataTable result = accessor.GetDataTable(targetQuery);

            if (result.Rows.Count > 1)
            {
                throw new DataException(Migration.TooManyRows);
            }
            return result; // Ok

        }

        private string TableReplacer(System.Text.RegularExpressions.Match match) 
        {
            // Swaps the captured table text only within the matched span, leaving the FROM and
            // WHERE words and the rest of the query as they were.
            return match.Value.Replace(match.Groups["tables"].Value, _currentTarget.Table);
        }

#endregion

    }
}
