using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The deposits of master.CMM that are being made, by bank account and deposit ID: one maker at a time.</summary>
	public class CMPendingDepositRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "PENDING_DEPOSIT (BANK_ACCOUNT TEXT, DEPOSIT_ID TEXT, PRIMARY KEY (BANK_ACCOUNT, DEPOSIT_ID))" }; }
		}

		/// <summary>Marks the deposit pending; false when it already is.</summary>
		public bool Reserve(string bankAccount, string depositId)
		{
			if (Scan("PENDING_DEPOSIT", "BANK_ACCOUNT = __bank AND DEPOSIT_ID = __id", "__bank", bankAccount, "__id", depositId).Rows.Count > 0)
			{
				return false;
			}
			Hashtable values = new Hashtable();
			values["BANK_ACCOUNT"] = bankAccount;
			values["DEPOSIT_ID"] = depositId;
			Write("PENDING_DEPOSIT", QueryType.Insert, values, "");
			return true;
		}

		public void Release(string bankAccount, string depositId)
		{
			Write("PENDING_DEPOSIT", QueryType.Delete, null, "BANK_ACCOUNT = __bank AND DEPOSIT_ID = __id", "__bank", bankAccount, "__id", depositId);
		}
	}
}
