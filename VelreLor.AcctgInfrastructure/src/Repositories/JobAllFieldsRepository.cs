/*
 * Looks jobs up in the JOB table by job code. GetCustomer returns the job's customer, or null when
 * the job is missing, and Exists is built on that null test.
 */
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The jobs of Master.JCM.</summary>
	public class JobAllFieldsRepository : DataFileRepository, IJobAllFieldsRepository
	{
		protected override string[] Records
		{
			get { return new[] { "JOB (JOB TEXT PRIMARY KEY, DESCRIPTION TEXT, CUSTOMER TEXT, STATUS INTEGER)" }; }
		}

		public bool Exists(string job)
		{
			return GetCustomer(job) != null;
		}

		public string GetCustomer(string job)
		{
			DataTable rows = Scan("JOB", "JOB = __job", "__job", job);
			return rows.Rows.Count == 0 ? null : Text(rows.Rows[0], "CUSTOMER");
		}
	}
}
