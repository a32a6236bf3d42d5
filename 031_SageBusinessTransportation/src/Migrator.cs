using System.Collections.Generic;
using System.Data;
using System.Globalization;

using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.Transportation
{
    /// <summary>
    /// Migrates the data of a schema map: each target's source query is read, and each of its rows is mapped into a
    /// new row of the target table (through the map's transformers), checked by the target's row checker, and added.
    /// With a conflict query (its parameters are the target's columns, e.g. "SELECT * FROM apVendor WHERE Id = @Id"),
    /// a row that finds a target row is either left out (LeaveTargetAlone) or written over it (UpdateConflictingData).
    /// A target to synchronize later is entered in the sync log.
    /// </summary>
    public sealed class Migrator
    {
        private readonly Synchronizer _synchronizer = new Synchronizer();
        private string _mapname;

        /// <summary>
        /// Reads the map (a map file or its XML).
        /// </summary>
        public void Initialize(string mapname)
        {
            _synchronizer.Initialize(mapname);
            _mapname = mapname;
        }

        /// <summary>
        /// Loads the map's transformers and connections.
        /// </summary>
        public void Setup(IProgress progress)
        {
            progress.Status = "Loading transformers and connections";
            _synchronizer.Setup();
        }

        /// <summary>
        /// Migrates every target, reporting the target (Status) and the number of targets done (Current of Max).
        /// </summary>
        public void Execute(IProgress progress)
        {
            List<Target> targets = _synchronizer.Map.TargetCollection;
            progress.Max = targets.Count;
            for (int index = 0; index < targets.Count; index++)
            {
                progress.Status = targets[index].Name;
                Migrate(targets[index], progress);
                if (targets[index].TypeOfMigration == Target.MigrationType.SynchronizeData)
                {
                    SyncLog.UpdateSyncLog(targets[index], _synchronizer.Map, _mapname);
                }
                progress.Current = index + 1;
            }
        }

        private void Migrate(Target target, IProgress progress)
        {
            SynchronizationEngine engine = _synchronizer.Engine;
            DataAccessor source = new DataAccessor(engine.Connections[target.SourceDatabase]);
            DataAccessor destination = new DataAccessor(engine.Connections[target.TargetDatabase]);
            string targetQuery = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM {0} WHERE 1 = 0", target.Table);
            DataTable sourceTable = source.GetDataTable(target.Query);
            DataTable targetTable = destination.GetDataTable(targetQuery);
            IRowChecker checker = string.IsNullOrEmpty(target.RowChecker)
                ? null : (IRowChecker)TransportationUtilities.GetInstance(target.RowChecker, typeof(Migrator));

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                DataRow row = targetTable.NewRow();
                try
                {
                    engine.MapRow(sourceRow, row, target.FieldCollection);
                    if (checker != null)
                    {
                        checker.CheckRow(row, targetTable, new TransformInformation(target, engine, sourceRow, row));
                    }
                }
                catch (TransformerException exception)
                {
                    if (exception.RollBackOnError == TransformerExceptionRollback.ALL)
                    {
                        throw;
                    }
                    if (exception.RollBackOnError == TransformerExceptionRollback.Exception)
                    {
                        progress.Status = exception.Message;
                    }
                    if (exception.RollBackOnError != TransformerExceptionRollback.FIELD)
                    {
                        continue;
                    }
                }

                if (!string.IsNullOrEmpty(target.ConflictQuery) && target.ConflictResolutionChoice != Target.ConflictResolution.DontCheckForConflicts)
                {
                    WorkingSet parameters = new WorkingSet();
                    foreach (DataColumn column in targetTable.Columns)
                    {
                        parameters.AddValue("@" + column.ColumnName, row[column]);
                    }
                    DataTable conflicting = destination.GetDataTable(target.ConflictQuery, parameters);
                    if (conflicting.Rows.Count > 0)
                    {
                        if (target.ConflictResolutionChoice == Target.ConflictResolution.UpdateConflictingData)
                        {
                            engine.MapRow(sourceRow, conflicting.Rows[0], target.FieldCollection);
                            destination.UpdateFromDataTable(null, target.ConflictQuery, conflicting, parameters);
                        }
                        continue;
                    }
                }
                targetTable.Rows.Add(row);
            }

            destination.UpdateFromDataTable(targetQuery, targetTable);
        }
    }
}
