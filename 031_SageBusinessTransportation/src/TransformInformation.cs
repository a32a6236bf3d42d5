/*
 * Gives a row checker the context of one mapped row: the source and target connections, the source
 * row, the new target row and the target's source query. The migrator builds a new instance for
 * each source row it checks, so nothing carries from one row to the next. The connection
 * properties look up the target's database names in the engine's connections on every read, so
 * they reflect the engine at the time of the call.
 */
using System.Data;

using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
    /// <summary>
    /// What a row checker of the Migrator is told of the row it checks.
    /// </summary>
    internal sealed class TransformInformation : ITransformInformation
    {
        private readonly Target _target;
        private readonly SynchronizationEngine _engine;
        private readonly DataRow _sourceRow;
        private readonly DataRow _targetRow;

        public TransformInformation(Target target, SynchronizationEngine engine, DataRow sourceRow, DataRow targetRow)
        {
            _target = target;
            _engine = engine;
            _sourceRow = sourceRow;
            _targetRow = targetRow;
        }

        public IConnectionInfo SourceConnection
        {
            // Looked up by the target's source database name on each read, not stored.
            get { return _engine.Connections[_target.SourceDatabase]; }
        }

        public IConnectionInfo CurrentTargetConnection
        {
            get { return _engine.Connections[_target.TargetDatabase]; }
        }

        public DataRow CurrentSourceRow
        {
            get { return _sourceRow; }
        }

        public DataRow CurrentTargetRow
        {
            get { return _targetRow; }
        }

        /// <summary>
        /// Null: a row checker checks the whole row.
        /// </summary>
        public string TargetFieldName
        {
            get { return null; }
        }

        public string SourceQuery
        {
            get { return _target.Query; }
        }

        public string[] GetSourceFieldNames()
        {
            // Names come from the source row's table in column order; a table with no columns
            // gives an empty array.
            string[] names = new string[_sourceRow.Table.Columns.Count];
            for (int index = 0; index < names.Length; index++)
            {
                names[index] = _sourceRow.Table.Columns[index].ColumnName;
            }
            return names;
        }

        /// <summary>
        /// The rows of <paramref name="table"/> in the target database.
        /// </summary>
        public DataTable GetTargetTable(string table)
        {
            // Each call opens a new accessor on the target connection and reads every row of the
            // named table.
            return new DataAccessor(CurrentTargetConnection).GetDataTable("SELECT * FROM " + table);
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until a caller assigns it.
        /// </summary>
        public WorkingSet RunTimeParameters { get; set; }
    }
}
