/*
 * Carries one CM transaction with its cash details and checks it before it is made. Validate
 * collects every problem it finds rather than stopping at the first.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Models
{
	/// <summary>A CM transaction to make, with its cash details and the messages making it gave.</summary>
	public class CMTransactionModel
	{
		public CMTransactionModel()
		{
			CMCashDetailEntries = new List<CMTCashDetail>();
			// Every new model starts as a cash-receipts task until a caller sets another source.
			taskSourceType = CMTCashDetail.TaskType.CashReceipts;
		}

		public CMTTransaction CMTran { get; set; }
		public IList<CMTCashDetail> CMCashDetailEntries { get; private set; }
		public CMTCashDetail.TaskType taskSourceType { get; set; }
		/// <summary>
		/// The constructor doesn't create this container, so it stays null until a caller assigns
		/// one.
		/// </summary>
		public MessageContainer WarningsAndInformation { get; set; }

		/// <summary>What is wrong with the transaction; empty when nothing is.</summary>
		public IEnumerable<ValidationResult> Validate()
		{
			List<ValidationResult> results = new List<ValidationResult>();
			if (CMTran == null)
			{
				results.Add(new ValidationResult("The transaction is missing."));
				// Without a transaction no other check can run, so this is the only result given.
				return results;
			}
			if (string.IsNullOrWhiteSpace(CMTran.BankAccount))
			{
				results.Add(new ValidationResult("A bank account is required."));
			}
			if (CMCashDetailEntries.Count == 0)
			{
				results.Add(new ValidationResult("A transaction needs at least one cash detail."));
			}
			// An empty list skips this loop, leaving only the missing-detail result. A detail with
			// no account and a zero amount gives two results.
			foreach (CMTCashDetail detail in CMCashDetailEntries)
			{
				if (string.IsNullOrWhiteSpace(detail.CashAccount))
				{
					results.Add(new ValidationResult("Each cash detail needs a GL cash account."));
				}
				if (detail.Amount == 0)
				{
					results.Add(new ValidationResult("A cash detail's amount can't be zero."));
				}
			}
			return results;
		}
	}
}
