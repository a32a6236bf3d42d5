using System.Data;
using VelreLor.Accounting;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The active contracts of Active.CNC.</summary>
	public class CNContractRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "CONTRACT (CONTRACT TEXT PRIMARY KEY, DESCRIPTION TEXT, CUSTOMER TEXT, JOB TEXT, EXTRA TEXT, STATUS INTEGER)" }; }
		}

		/// <summary>The contract's record; null when there is no such contract.</summary>
		public DataRow Get(string contract)
		{
			DataTable rows = Scan("CONTRACT", "CONTRACT = __contract", "__contract", contract);
			return rows.Rows.Count == 0 ? null : rows.Rows[0];
		}
	}
}
