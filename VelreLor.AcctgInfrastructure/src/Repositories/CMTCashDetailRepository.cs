/*
 * Inserts one cash-detail row into a CM transaction file's CASH_DETAIL table. The deposit ID comes
 * as its own argument rather than from the detail. Null text fields become empty strings, enum
 * fields are stored as integers, and the accounting date is stored as yyyy-MM-dd text.
 */
using System;
using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The cash details of the transactions of a CM transaction file.</summary>
	public class CMTCashDetailRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[] { "CASH_DETAIL (BATCH TEXT, BANK_ACCOUNT TEXT, DEPOSIT_ID TEXT, SEQUENCE INTEGER, CASH_ACCOUNT TEXT, AMOUNT REAL, PAYMENT_ID INTEGER, " +
					"TYPE INTEGER, TASK INTEGER, ACCOUNTING_DATE TEXT, APPLICATION TEXT)" };
			}
		}

		public void Add(CMTCashDetail detail, string depositId)
		{
			Hashtable values = new Hashtable();
			values["BATCH"] = detail.Batch ?? "";
			values["BANK_ACCOUNT"] = detail.BankAccount ?? "";
			values["DEPOSIT_ID"] = depositId ?? "";
			values["SEQUENCE"] = (int)detail.CashDetailSequence;
			values["CASH_ACCOUNT"] = detail.CashAccount ?? "";
			values["AMOUNT"] = detail.Amount;
			values["PAYMENT_ID"] = detail.PaymentID;
			values["TYPE"] = Convert.ToInt32(detail.CashDetailType);
			values["TASK"] = Convert.ToInt32(detail.Task);
			// A missing accounting date is stored as empty text rather than null; a present one
			// always has a four-digit year and two-digit month and day.
			values["ACCOUNTING_DATE"] = detail.AccountingDate.HasValue ? detail.AccountingDate.Value.ToString("yyyy-MM-dd") : "";
			values["APPLICATION"] = detail.ApplicationofOrigin ?? "";
			Write("CASH_DETAIL", QueryType.Insert, values, "");
		}
	}
}
