using System.Data;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Data.AOF;
using Sage.Diagnostics;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// SetDeleter.
    /// 
    /// Marks every row of a full dataset as deleted and then
    /// writes those deletes to the appropriate tables
    /// within the target database. 
    /// 
    /// </summary>
    internal class SetDeleter
    {
        private DataAccessor _dataAccessor;
        private TableMetaData.CommandType _commandType;
        private MoveMetaData _data;

        public SetDeleter( DataAccessor dataAccessor, TableMetaData.CommandType commandType, MoveMetaData data )
        {
            _dataAccessor = dataAccessor;
            _commandType = commandType;
            _data = data;
        }

        /// <summary>
        /// Deletes everything in the dataset; the rows are changed in place, so the caller's
        /// dataset is left with every row marked deleted.
        /// </summary>
        public void Delete( DataSet dataSet )
        {
            // Mark all rows for delete:
            for (int i = 0; i < dataSet.Tables.Count; i++)
            {
                DataTable dataTable = dataSet.Tables[i];
                // Deleting an added row removes it from the collection, which would shift indexes,
                // so this loop assumes rows came from a read and stay in place.
                for (int j = 0; j < dataTable.Rows.Count; j++)
                {
                    DataRow dataRow = dataTable.Rows[j];
                    dataRow.Delete();
                }
            }

            VerboseTrace.WriteLine(this, "BEGINNING DELETES");

            SetUpdater updater = new SetUpdater(_dataAccessor, _commandType, _data);
            // Passed false so no table is skipped: tables excluded from inserts must still have
            // their rows deleted.
            updater.Update(dataSet, false);
        }
    }
}
