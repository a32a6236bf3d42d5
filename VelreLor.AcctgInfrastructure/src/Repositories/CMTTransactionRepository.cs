/*
 * Checks for and inserts transaction rows in a CM transaction file's TRANSACTION table. Add takes
 * the amount as its own argument rather than from the transaction. It stores null text as empty
 * strings and dates as yyyy-MM-dd text.
 */
using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The transactions (deposits, adjustments) of a CM transaction file.</summary>
	public class CMTTransactionRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[] { "TRANSACTION (BATCH TEXT, SEQUENCE INTEGER, RUN INTEGER, TYPE INTEGER, BANK_ACCOUNT TEXT, DEPOSIT_ID TEXT, DEPOSIT_TYPE TEXT, " +
					"DEPOSIT_DATE TEXT, ACCOUNTING_DATE TEXT, DESCRIPTION TEXT, AMOUNT REAL, APPLICATION TEXT, JOURNAL INTEGER)" };
			}
		}

		public bool Exists(string bankAccount, string depositId)
		{
			// Any row with that bank account and deposit ID counts, whatever its batch, type or
			// application, so a deposit can be tested for a duplicate before Add.
			return Scan("TRANSACTION", "BANK_ACCOUNT = __bank AND DEPOSIT_ID = __id", "__bank", bankAccount, "__id", depositId).Rows.Count > 0;
		}

		public void Add(CMTTransaction transaction, double amount)
		{
			Hashtable values = new Hashtable();
			values["BATCH"] = transaction.Batch ?? "";
			values["SEQUENCE"] = (int)transaction.Sequence;
			values["RUN"] = (long)transaction.Run;
			values["TYPE"] = (int)transaction.Type;
			values["BANK_ACCOUNT"] = transaction.BankAccount ?? "";
			values["DEPOSIT_ID"] = transaction.DepositID ?? "";
			values["DEPOSIT_TYPE"] = transaction.DepositType ?? "";
			// A missing deposit or accounting date is stored as empty text, and a present one as
			// date-only text with no time part.
			values["DEPOSIT_DATE"] = transaction.DepositDate.HasValue ? transaction.DepositDate.Value.ToString("yyyy-MM-dd") : "";
			values["ACCOUNTING_DATE"] = transaction.AccountingDate.HasValue ? transaction.AccountingDate.Value.ToString("yyyy-MM-dd") : "";
			values["DESCRIPTION"] = transaction.Description ?? "";
			values["AMOUNT"] = amount;
			values["APPLICATION"] = transaction.ApplicationofOrigin ?? "";
			values["JOURNAL"] = (int)transaction.Journal;
			Write("TRANSACTION", QueryType.Insert, values, "");
		}
	}
}
