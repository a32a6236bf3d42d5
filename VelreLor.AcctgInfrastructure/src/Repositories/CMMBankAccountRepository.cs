/*
 * Reads bank accounts from the cash management master file, either one by its key or all of them,
 * mapping each row through Read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The bank accounts of master.CMM.</summary>
	public class CMMBankAccountRepository : DataFileRepository, ICMMBankAccountRepository
	{
		protected override string[] Records
		{
			get
			{
				// Rows that lack these fields default to a base account that is valid for RM, with
				// deposit type Electronic.
				return new[] { "BANK_ACCOUNT (BANK_ACCOUNT TEXT PRIMARY KEY, DESCRIPTION TEXT, GL_CASH_ACCOUNT TEXT, IS_BASE_ACCOUNT INTEGER NOT NULL DEFAULT 1, " +
					"VALID_RM INTEGER NOT NULL DEFAULT 1, DEPOSIT_TYPE TEXT NOT NULL DEFAULT 'Electronic')" };
			}
		}

		public CMMBankAccount Get(string bankAccount)
		{
			DataTable rows = Scan("BANK_ACCOUNT", "BANK_ACCOUNT = __bank", "__bank", bankAccount);
			// null when no row has that bank account.
			return rows.Rows.Count == 0 ? null : Read(rows.Rows[0]);
		}

		public IList<CMMBankAccount> GetAll()
		{
			List<CMMBankAccount> banks = new List<CMMBankAccount>();
			foreach (DataRow row in Scan("BANK_ACCOUNT", "").Rows)
			{
				banks.Add(Read(row));
			}
			return banks;
		}

		private static CMMBankAccount Read(DataRow row)
		{
			// Stored integers become booleans, with any non-zero value read as true.
			return new CMMBankAccount
			{
				BankAccount = Text(row, "BANK_ACCOUNT"),
				Description = Text(row, "DESCRIPTION"),
				GLCashAccount = Text(row, "GL_CASH_ACCOUNT"),
				IsBaseAccount = Convert.ToInt32(row["IS_BASE_ACCOUNT"]) != 0,
				ValidRMBankAccount = Convert.ToInt32(row["VALID_RM"]) != 0,
				DepositType = Text(row, "DEPOSIT_TYPE")
			};
		}
	}
}
