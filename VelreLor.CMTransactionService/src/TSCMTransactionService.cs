/*
 * Records Cash Management deposits and adjustments in the company's CM transaction file.
 * InitializeTSCM opens master.CMM for the bank and pending-deposit repositories. ReserveResources
 * then opens the register file, and the history file when one is named, for the transaction,
 * cash-detail and batch repositories. A transaction is started by CreateTSCMDeposit or
 * CreateTSCMAdjustment, which check its bank and make it current; it gathers cash details through
 * CreateTSCMCashDetail and is written by ProcessTransaction. Reserved deposit IDs stay listed
 * until they are processed or released, and ReleaseResources and Dispose free any that remain.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;
using VelreLor.AccountingCore.Entities;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.CMTransactionService
{
	/// <summary>
	/// The Cash Management transaction engine, on the current session's company: master.CMM's banks and pending
	/// deposits, and the register CM transaction file (with the history file, when named, for duplicate deposits).
	/// A deposit is made in steps: reserve its ID, open its batch, create it, add its cash details (to the bank's GL
	/// cash account), process it; the processed transactions make the recap.
	/// </summary>
	public class TSCMTransactionService : IDisposable
	{
		/// <summary>
		/// Cash details gathered for _current; cleared when a transaction starts and after it is
		/// processed.
		/// </summary>
		private readonly List<CMTCashDetail> _details = new List<CMTCashDetail>();
		/// <summary>
		/// Transactions whose deposit IDs this object holds in the pending-deposit file;
		/// ReleaseDepositID removes each entry, so each is released once.
		/// </summary>
		private readonly List<CMTTransaction> _reservedDeposits = new List<CMTTransaction>();
		/// <summary>
		/// One line per processed transaction since this object was made; GenerateRecap writes them
		/// and nothing here clears them.
		/// </summary>
		private readonly List<string> _recap = new List<string>();
		private PervasiveFileOpener _opener;
		private string _dataFolder;
		private CMMBankAccountRepository _banks;
		private CMPendingDepositRepository _pending;
		private CMTTransactionRepository _register;
		private CMTCashDetailRepository _cashDetails;
		private CMTBatchRepository _batches;
		private CMTTransactionRepository _history;
		/// <summary>
		/// Transaction started by Start and not yet processed; null while none is.
		/// </summary>
		private CMTTransaction _current;

		/// <summary>
		/// Base name of the register file; null or empty means "register", and ".CMT" is appended.
		/// </summary>
		public string RegisterCMTFileName { get; set; }

		/// <summary>
		/// Base name of a second file searched for duplicate deposit IDs; null or empty leaves it
		/// closed.
		/// </summary>
		public string HistoryCMTFileName { get; set; }

		/// <summary>
		/// Must run before any bank check or reservation; the bank and pending repositories share
		/// the one file number of master.CMM.
		/// </summary>
		public void InitializeTSCM()
		{
			_dataFolder = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolder;
			_opener = new PervasiveFileOpener(true);
			short cmm = Open("master.CMM");
			_banks = new CMMBankAccountRepository();
			_banks.OpenSession(_dataFolder, cmm);
			_pending = new CMPendingDepositRepository();
			_pending.OpenSession(_dataFolder, cmm);
		}

		public bool IsInitialized()
		{
			// Only InitializeTSCM sets _banks and Dispose clears it, so this tells whether the
			// bank repositories are open.
			return _banks != null;
		}

		/// <summary>
		/// Needs InitializeTSCM first, since Open uses _opener; the three register repositories
		/// share one file number.
		/// </summary>
		public void ReserveResources()
		{
			short register = Open((string.IsNullOrEmpty(RegisterCMTFileName) ? "register" : RegisterCMTFileName) + ".CMT");
			_register = new CMTTransactionRepository();
			_register.OpenSession(_dataFolder, register);
			_cashDetails = new CMTCashDetailRepository();
			_cashDetails.OpenSession(_dataFolder, register);
			_batches = new CMTBatchRepository();
			_batches.OpenSession(_dataFolder, register);
			// Without a history name, duplicate checks look only in the register.
			if (!string.IsNullOrEmpty(HistoryCMTFileName))
			{
				_history = new CMTTransactionRepository();
				_history.OpenSession(_dataFolder, Open(HistoryCMTFileName + ".CMT"));
			}
		}

		public void ReleaseResources()
		{
			// Walks a copy because ReleaseDepositID removes from the list itself, which a foreach
			// over the list would not allow.
			foreach (CMTTransaction deposit in _reservedDeposits.ToList())
			{
				ReleaseDepositID(deposit);
			}
			// Any of these may be null when ReserveResources never ran or threw partway, so each
			// is checked.
			foreach (IDisposable repository in new IDisposable[] { _register, _cashDetails, _batches, _history })
			{
				if (repository != null)
				{
					repository.Dispose();
				}
			}
			// With the register cleared, Resources throws until ReserveResources runs again.
			_register = _history = null;
			_cashDetails = null;
			_batches = null;
		}

		/// <summary>True when the transaction's bank exists and has a GL cash account.</summary>
		public bool LoadAndVerifyBank(CMTTransaction transaction)
		{
			CMMBankAccount bank = _banks.Get(transaction.BankAccount);
			if (bank == null || string.IsNullOrEmpty(bank.GLCashAccount))
			{
				return false;
			}
			// The bank's GL cash account is copied onto the transaction; CreateTSCMCashDetail
			// compares each detail against it.
			transaction.GLCashAccount = bank.GLCashAccount;
			return true;
		}

		public void ReserveDepositID(CMTTransaction transaction)
		{
			// Checks run in order: a non-empty ID, absence from the register and history, then the
			// pending-file reservation; any failure throws before the transaction is listed.
			if (string.IsNullOrEmpty(transaction.DepositID))
			{
				throw new InvalidOperationException("A deposit needs a deposit ID.");
			}
			// Resources throws when the register isn't reserved, so ReserveResources must come
			// first.
			if (Resources().Exists(transaction.BankAccount, transaction.DepositID) || (_history != null && _history.Exists(transaction.BankAccount, transaction.DepositID)))
			{
				throw new InvalidOperationException("Deposit " + transaction.DepositID + " of bank account " + transaction.BankAccount + " already exists.");
			}
			if (!_pending.Reserve(transaction.BankAccount, transaction.DepositID))
			{
				throw new InvalidOperationException("Deposit " + transaction.DepositID + " of bank account " + transaction.BankAccount + " is being made by another user.");
			}
			// Listed so ReleaseResources can free the ID if the deposit is never processed.
			_reservedDeposits.Add(transaction);
		}

		public void ReleaseDepositID(CMTTransaction transaction)
		{
			// Only IDs this object reserved reach the pending file; a second call for the same
			// transaction does nothing.
			if (_reservedDeposits.Remove(transaction))
			{
				_pending.Release(transaction.BankAccount, transaction.DepositID);
			}
		}

		public void OpenBatch(CMTBatch batch)
		{
			// The batch is added only when no Cash Management batch with the same number and
			// application of origin exists, so a repeat call adds nothing.
			if (Resources() != null && _batches.Get(new CMTBatchKey { Batch = batch.Batch, ApplicationofOrigin = batch.ApplicationofOrigin, BatchSource = CMTBatch.Source.CashManagement }) == null)
			{
				_batches.Add(batch);
			}
		}

		public void CreateTSCMDeposit(CMTTransaction transaction, bool replacement)
		{
			// The type set here is what the recap line shows.
			transaction.Type = CMTTransaction.TransactionType.Deposit;
			Start(transaction);
		}

		public void CreateTSCMAdjustment(CMTTransaction transaction)
		{
			transaction.Type = CMTTransaction.TransactionType.Adjustment;
			Start(transaction);
		}

		/// <summary>Adds the cash detail to the transaction being made: true, or false with the reason.</summary>
		public Tuple<string, bool> CreateTSCMCashDetail(CMTCashDetail detail)
		{
			// Each check returns its reason instead of throwing, so the caller can show it and go
			// on.
			if (_current == null)
			{
				return new Tuple<string, bool>("No transaction is being made.", false);
			}
			// Example: with bank cash account "1000", a detail for "1000" passes in any letter
			// case; one for "1010" is refused.
			if (!string.Equals(detail.CashAccount, _current.GLCashAccount, StringComparison.OrdinalIgnoreCase))
			{
				return new Tuple<string, bool>("The GL cash account " + detail.CashAccount + " is not the cash account of bank account " + _current.BankAccount + ".", false);
			}
			// Only an exact zero is refused; negative amounts pass.
			if (detail.Amount == 0)
			{
				return new Tuple<string, bool>("A cash detail's amount can't be zero.", false);
			}
			_details.Add(detail);
			return new Tuple<string, bool>("", true);
		}

		/// <summary>Writes the transaction being made with its cash details into the register; gives what it made.</summary>
		public string[] ProcessTransaction(CMTTransaction transaction)
		{
			// Only the transaction last started, with at least one detail, may be processed; the
			// comparison is by reference.
			if (_current != transaction || _details.Count == 0)
			{
				throw new InvalidOperationException("The transaction has no cash details.");
			}
			// Example: details of 100.25 and -20.10 give 80.15.
			double amount = Math.Round(_details.Sum(d => d.Amount), 2);
			// The deposit date defaults to today and the accounting date to the deposit date; each
			// detail's accounting date then defaults to the transaction's.
			transaction.DepositDate = transaction.DepositDate ?? DateTime.Today;
			transaction.AccountingDate = transaction.AccountingDate ?? transaction.DepositDate;
			// The transaction goes in before its details, each of which is written with its
			// DepositID.
			Resources().Add(transaction, amount);
			foreach (CMTCashDetail detail in _details)
			{
				detail.AccountingDate = detail.AccountingDate ?? transaction.AccountingDate;
				_cashDetails.Add(detail, transaction.DepositID);
			}
			// The ID leaves the pending file only once the deposit is in the register, where the
			// duplicate check finds it.
			ReleaseDepositID(transaction);
			// The invariant culture writes the amount as 1,234.50 on any machine's locale.
			string line = string.Format(CultureInfo.InvariantCulture, "{0} {1} of bank account {2}: {3:N2} in {4} cash detail(s), batch {5}.",
				transaction.Type, transaction.DepositID, transaction.BankAccount, amount, _details.Count, transaction.Batch);
			_recap.Add(line);
			// Clearing lets the next Create call start afresh; processing this transaction again
			// throws.
			_current = null;
			_details.Clear();
			return new[] { line };
		}

		/// <summary>Saves the recap of the processed transactions in a temporary file and gives its path; null when none was processed.</summary>
		public string GenerateRecap()
		{
			if (_recap.Count == 0)
			{
				return null;
			}
			JournalService journal = new JournalService();
			SectionWithLines header = new SectionWithLines();
			header.AddLine("Cash Management Recap");
			journal.AddHeader(header);
			SectionWithLines lines = new SectionWithLines();
			foreach (string line in _recap)
			{
				lines.AddLine(line);
			}
			journal.AddSection(lines);
			// A fresh GUID in the name keeps repeated recaps from overwriting one another.
			return journal.SaveToFile(Path.Combine(Path.GetTempPath(), "CM recap " + Guid.NewGuid().ToString("N") + ".txt"), true);
		}

		public void Dispose()
		{
			// Held IDs are released first, while _pending is still open to release them.
			ReleaseResources();
			if (_banks != null)
			{
				_banks.Dispose();
				_pending.Dispose();
				_banks = null;
			}
			if (_opener != null)
			{
				_opener.ReleaseFiles();
				_opener = null;
			}
		}

		private void Start(CMTTransaction transaction)
		{
			// A refused bank throws before _current changes, so any transaction already being made
			// and its details stay.
			if (!LoadAndVerifyBank(transaction))
			{
				throw new InvalidOperationException("The bank account " + transaction.BankAccount + " can't take transactions.");
			}
			_current = transaction;
			// Details of a transaction started but never processed are dropped here.
			_details.Clear();
		}

		private CMTTransactionRepository Resources()
		{
			// Throws unless ReserveResources has run since the last ReleaseResources.
			if (_register == null)
			{
				throw new InvalidOperationException("The CM transaction file is not reserved.");
			}
			return _register;
		}

		private short Open(string fileName)
		{
			PervasiveFileOpenerStatus status = _opener.OpenDataFile(fileName, true);
			// Opened and AlreadyOpen are both accepted; any other status throws with the opener's
			// error text.
			if (status != PervasiveFileOpenerStatus.Opened && status != PervasiveFileOpenerStatus.AlreadyOpen)
			{
				throw new DataException(_opener.GetError);
			}
			// The number of the file the call just opened.
			return _opener.GetFileNumber;
		}
	}
}
