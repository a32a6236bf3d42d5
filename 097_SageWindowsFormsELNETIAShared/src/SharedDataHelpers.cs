using System.Collections;
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
	/// <summary>
	/// Reads and saves a page's data through the accounting services: the data set a command gives
	/// is kept in the working set under its name, and saved by handing it to the update command.
	/// The commands run on the working set's "ServiceProxy", else on its "AccountingConnection".
	/// </summary>
	public static class SharedDataHelpers
	{
		public static DataTable RetrieveDataTable(WorkingSet workingSet, string dataSetName, string command, string tableName)
		{
			Hashtable result = Proxy(workingSet).ExecuteAndReturn(command, dataSetName);
			DataSet data = result == null ? null : (DataSet)result[dataSetName];
			workingSet.SetValue(dataSetName, data);
			return data == null ? null : data.Tables[tableName];
		}

		public static DataSet RetrieveDataSet(WorkingSet workingSet, string dataSetName)
		{
			return (DataSet)workingSet.GetValue(dataSetName);
		}

		public static void PersistDataTable(WorkingSet workingSet, string dataSetName, string command, string tableName)
		{
			Hashtable arguments = new Hashtable();
			arguments[dataSetName] = RetrieveDataSet(workingSet, dataSetName);
			Proxy(workingSet).Execute(command, arguments);
		}

		private static ServiceProxy Proxy(WorkingSet workingSet)
		{
			if (!workingSet.Contains("ServiceProxy"))
			{
				workingSet.SetValue("ServiceProxy", new ServiceProxy((IConnectionInfo)workingSet.GetValue("AccountingConnection")));
			}
			return (ServiceProxy)workingSet.GetValue("ServiceProxy");
		}
	}
}
