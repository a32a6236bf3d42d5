/*
 * Looks up bank accounts in master.CMM and hands out their GL cash account. GetGLCashAccount and
 * LoadBankForTransaction both go through Bank. Bank throws ArgumentException for an unknown bank,
 * or for a bank not valid for RM when the application is RM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;
using VelreLor.AccountingServices.Interfaces.Service.CM;

namespace VelreLor.AccountingServices.Services.CM
{
	/// <summary>The bank accounts of master.CMM; a bank not valid for RM takes no entries from RM.</summary>
	public class CMBankAccountService : ICMBankAccountService
	{
		private readonly ICMMBankAccountRepository _banks;
		private readonly ICMMSettingsRepository _settings;

		public CMBankAccountService(ICMMBankAccountRepository banks, ICMMSettingsRepository settings)
		{
			_banks = banks;
			_settings = settings;
		}

		public CMMBankAccount Get(string key)
		{
			return _banks.Get(key);
		}

		public IEnumerable<CMBankList> GetAllList()
		{
			return _banks.GetAll().Select(b => new CMBankList { BankAccount = b.BankAccount, Description = b.Description, ValidRMBankAccount = b.ValidRMBankAccount }).ToList();
		}

		public Tuple<string, bool> GetGLCashAccount(string bankAccountKey, CMAppOfOrigin clientApp)
		{
			// ToString gives the enum member's name, so only a member named RM reaches the RM
			// check in Bank.
			CMMBankAccount bank = Bank(bankAccountKey, clientApp.ToString());
			return new Tuple<string, bool>(bank.GLCashAccount, bank.IsBaseAccount);
		}

		public void LoadBankForTransaction(CMTTransaction transaction)
		{
			CMMBankAccount bank = Bank(transaction.BankAccount, transaction.ApplicationofOrigin);
			transaction.GLCashAccount = bank.GLCashAccount;
			// A deposit type the transaction already has is kept; only a null or empty one takes
			// the bank's default.
			if (string.IsNullOrEmpty(transaction.DepositType))
			{
				transaction.DepositType = bank.DepositType;
			}
		}

		private CMMBankAccount Bank(string bankAccount, string application)
		{
			CMMBankAccount bank = _banks.Get(bankAccount);
			if (bank == null)
			{
				throw new ArgumentException("The bank account " + bankAccount + " does not exist.");
			}
			// The comparison is exact and case-sensitive, so any other application, including
			// null, skips this check.
			if (application == "RM" && !bank.ValidRMBankAccount)
			{
				throw new ArgumentException("The bank account " + bankAccount + " does not take entries from RM.");
			}
			return bank;
		}
	}
}
