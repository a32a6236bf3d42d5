// Stand-in for the product's Payroll COM business layer (interop assembly Interop.PRBusinessLayer), which is not
// available here: the payroll transaction manager (ProgID Solvinor.PRBusinessLayer.PRTransactionManager). It
// writes the transactions of an open batch into the company's NEW.PRT (table PRT_NEW__TRANSACTION) in the data
// folder of the active data connection (Interop.tsGoldDataConnection), refusing one whose employee isn't in
// MASTER.PRM (table PRM_MASTER__EMPLOYEE, EMPID) or that has no pay ID.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data.Common;
using System.Runtime.InteropServices;
using Interop.TSTRANSMGRINTERFACESLib;
using Interop.tsComUtils;
using Interop.tsGoldDataConnection;
using Sage.Data.ELNETIA;

namespace Interop.PRBusinessLayer
{
	[ProgId("Solvinor.PRBusinessLayer.PRTransactionManager")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PRTransactionManagerClass : ITransactionManager
	{
		public const string Transactions = "PRT_NEW__TRANSACTION";
		public const string Employees = "PRM_MASTER__EMPLOYEE";

		private string _application;
		private string _batch;

		public void ReserveResources()
		{
		}

		public void OpenBatch(string application, string batch, string task)
		{
			_application = application;
			_batch = batch;
		}

		public void ProcessTransaction(object transactionData, out Interop.tsComUtils.StringCollection log)
		{
			IPRTransactionData data = (IPRTransactionData)transactionData;
			if (_batch == null)
			{
				throw new COMException("No payroll batch is open.");
			}
			using (tsDbConnection connection = Open())
			{
				Hashtable parameters = new Hashtable();
				parameters["__id"] = data.Employee ?? "";
				if (connection.Transactional.ExecuteScan(Employees, "EMPID = __id", parameters, null, new System.Collections.Specialized.StringCollection(), null, LockAction.None, "").Rows.Count == 0)
				{
					throw new COMException(string.Format("The employee '{0}' does not exist.", data.Employee));
				}
				if (string.IsNullOrEmpty(data.PayID))
				{
					throw new COMException(string.Format("The time of employee '{0}' has no pay ID.", data.Employee));
				}
				Hashtable values = new Hashtable();
				values["BATCH"] = _batch;
				values["APPL"] = _application;
				values["EMPLOYEE"] = data.Employee;
				values["PEDATE"] = data.PeriodEndDate;
				values["DATE"] = data.Date;
				values["CHKSEQ"] = data.CheckSequence;
				values["JOB"] = data.Job ?? "";
				values["EXTRA"] = data.Extra ?? "";
				values["COSTCODE"] = data.CostCode ?? "";
				values["CATEGORY"] = data.Category ?? "";
				values["PAYID"] = data.PayID;
				values["UNITS"] = data.Units;
				values["RATE"] = data.Rate;
				values["AMOUNT"] = data.Amount;
				values["CERTIFIED"] = data.Certified ? 1 : 0;
				values["CERTCLASS"] = data.CertifiedClass ?? "";
				values["UNIONID"] = data.UnionID ?? "";
				values["UNIONLOCAL"] = data.UnionLocal ?? "";
				values["UNIONCLASS"] = data.UnionClass ?? "";
				values["NOTES"] = data.Notes ?? "";
				int affected;
				connection.Transactional.ExecuteNonQuery(Transactions, "", null, values, QueryType.Insert, out affected);
			}
			log = new StringCollectionClass();
			log.Add(string.Format("{0} units of employee {1} added to batch {2}.", data.Units, data.Employee, _batch));
		}

		public void CloseBatch()
		{
			_batch = null;
		}

		public void ReleaseResources()
		{
		}

		private static tsDbConnection Open()
		{
			if (DataConnectionClass.Active == null)
			{
				throw new COMException("There is no active data connection.");
			}
			tsDbConnection connection = new tsDbConnection("dbq=" + DataConnectionClass.Active.ConnectionString);
			connection.Open();
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = "CREATE TABLE IF NOT EXISTS " + Transactions + " (BATCH TEXT, APPL TEXT, EMPLOYEE TEXT, PEDATE TEXT, DATE TEXT, CHKSEQ INTEGER, JOB TEXT, EXTRA TEXT, COSTCODE TEXT, CATEGORY TEXT, PAYID TEXT, UNITS REAL, RATE REAL, AMOUNT REAL, CERTIFIED INTEGER, CERTCLASS TEXT, UNIONID TEXT, UNIONLOCAL TEXT, UNIONCLASS TEXT, NOTES TEXT)";
				command.ExecuteNonQuery();
			}
			return connection;
		}
	}
}
