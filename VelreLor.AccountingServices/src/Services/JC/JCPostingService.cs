/*
 * Posts a batch of Job Cost transactions into the current transaction file after checking the post
 * right, and writes a text journal of the posted lines with their total. PostBatch does the moving
 * and returns the records, which are then formatted one per line. The ChangeManagement object
 * receives either the saved journal's path or, on any exception, the exception's message.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Sage.Business.ELNETIA;
using Sage.Configuration;
using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>
	/// Posts a batch for a user with the right to post: its transactions move, posted, into the current
	/// transaction file, and its journal is saved among the accounting journals (Journals/JC of the application data).
	/// </summary>
	public class JCPostingService : IJCPostingService
	{
		public const string PostTask = "JC > Post Transactions";

		private readonly IJCTransactionService _transactions;
		private readonly ITaskSecurityService _security;

		public JCPostingService(IJCTransactionService transactions, ITaskSecurityService security)
		{
			_transactions = transactions;
			_security = security;
		}

		public JCPostStatus Post(ChangeManagement changeManagement, string batch)
		{
			if (!_security.AccessAllowed(PostTask))
			{
				return JCPostStatus.NoSecurityAccessToPost;
			}
			try
			{
				JournalService journal = new JournalService();
				SectionWithLines header = new SectionWithLines();
				header.AddLine("Job Cost Post Journal - Batch " + batch);
				journal.AddHeader(header);
				SectionWithLines lines = new SectionWithLines();
				double total = 0;
				// With JCTransactionService the batch has already been moved and deleted when this
				// loop starts, so an exception while the journal is written still returns
				// PostIncomplete after the transactions were posted.
				foreach (Hashtable transaction in _transactions.PostBatch(batch, changeManagement.CurrentJCTRawName))
				{
					double amount = Convert.ToDouble(transaction["AMOUNT"], CultureInfo.InvariantCulture);
					total += amount;
					// Columns have fixed widths, and the amount is right-aligned in 14 characters
					// with two decimals: 1234.5 prints as "      1,234.50".
					lines.AddLine(string.Format(CultureInfo.InvariantCulture, "{0,-4} {1,-10} {2,-4} {3,-10} {4,-4} {5,4} {6,14:N2}  {7}", transaction["LINE"], transaction["JOB"],
						transaction["EXTRA"], transaction["PHASE"], transaction["CATEGORY"], transaction["TRANSACTION_TYPE"], amount, transaction["DESCRIPTION"]));
				}
				lines.AddLine(string.Format(CultureInfo.InvariantCulture, "Total {0:N2}", total));
				journal.AddSection(lines);
				string folder = Path.Combine(Paths.Accounting.ApplicationDataFolder, "Journals", "JC");
				// Creates the folder when it is missing and does nothing when it already exists.
				Directory.CreateDirectory(folder);
				changeManagement.JCPostJournalPath = journal.SaveToFile(Path.Combine(folder, "JC Post Batch " + batch + ".txt"), true);
				return JCPostStatus.PostSuccessful;
			}
			catch (Exception e)
			{
				changeManagement.JCPostError = e.Message;
				return JCPostStatus.PostIncomplete;
			}
		}
	}
}
