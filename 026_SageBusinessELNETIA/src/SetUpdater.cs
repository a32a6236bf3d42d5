/*
 * Walks the dataset's tables in index order and looks up each table's metadata by its table name.
 * It hands each table to an UpdateTableAgent through a fresh working set that carries the command
 * group and command name chosen by the stored command type. The deleter reuses this class by
 * calling Update with false once every row is marked deleted.
 */
using System.Data;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Data.AOF;
using Sage.Diagnostics;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// SetUpdater.
    /// 
    /// Writes the pending changes of each table in a dataset
    /// to the appropriate tables within the target database,
    /// skipping tables whose metadata excludes them from inserts. 
    /// 
    /// </summary>
    internal class SetUpdater
    {
        private MoveMetaData _data;
        private DataAccessor _dataAccessor;
        /// <summary>
        /// Selects which command group and command name each table's metadata supplies. It is fixed
        /// for the life of the updater.
        /// </summary>
        private TableMetaData.CommandType _commandType;

        public SetUpdater(DataAccessor dataAccessor, TableMetaData.CommandType commandType, MoveMetaData data)
        {
            _data = data;
            _dataAccessor = dataAccessor;
            _commandType = commandType;
        }

        public void Update(DataSet dataSet, bool bDoingInsert)
        {
            for (int i = 0; i < dataSet.Tables.Count; i++)
            {
                // A new timer is started for each table, so the traced time covers only that
                // table's update.
                PerfTimer perfTimer = new PerfTimer(PerfTimer.OutputType.Seconds);
                perfTimer.Start();

                DataTable dataTable = dataSet.Tables[i];
                TableMetaData tableMetaData = _data.GetTable(dataTable.TableName);

                // The skip flag is honoured only when inserting. When bDoingInsert is false, as
                // the deleter passes, every table is written.
                if (bDoingInsert && tableMetaData.SkipInsert)
                {
                    VerboseTrace.WriteLine(this, "Skipped Insert of table:  {0}.", dataTable.TableName);
                }
                else
                {
                    IAgent agent = new UpdateTableAgent();
                    WorkingSet workingSet = new WorkingSet();
                    workingSet.AddValue("DataTable", dataTable);
                    workingSet.AddValue("CommandGroup", tableMetaData.CommandGroup(_commandType));
                    workingSet.AddValue("CommandName", tableMetaData.CommandName(_commandType));
                    workingSet.AddValue("DataAccessor", _dataAccessor);
                    agent.Activate(workingSet);

                    VerboseTrace.WriteLine(this, "Updated {0} in {1} seconds.", dataTable.TableName, perfTimer.TotalTime);
                }
            }
        }
    }
}
