using VelreLor.AccountingCore.Entities;
using System;
using System.Collections.Generic;

namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// The header of a particular deposit of DepositType
    /// </summary>
    public class CMEntry
    {
        /// <summary>
        /// Public properties write straight into this wrapped transaction, which is later handed to
        /// the engine.
        /// </summary>
        internal CMTTransaction _transaction;

        /// <summary>
        /// Constructor for CMEntry.
        /// </summary>
        public CMEntry()
        {
            // Every entry defaults to an RM deposit with the Electronic deposit type.
            _transaction = new CMTTransaction
            {
                ApplicationofOrigin = CMClientApplication.RM.ToString(),
                Type = CMTTransaction.TransactionType.Deposit
            };

            // initialize everything
            CashEntryDetails = new List<CMEntryDetail>();
            DepositType = DepositTypeEnum.Electronic;

        }

        /// <summary>
        /// What is the date the transaction was deposited
        /// </summary>
        public DateTime? DepositDate   // NOT REQUIRED
        {
            get { return _transaction.DepositDate; }
            set { _transaction.DepositDate = value; }
        }

        /// <summary>
        /// What date should be used to process the transaction
        /// </summary>
        public DateTime? AccountingDate  // NOT REQUIRED
        {
            get { return _transaction.AccountingDate; }
            set { _transaction.AccountingDate = value; }
        }

        /// <summary>
        /// Reference date for transaction. In AR calls it the Batch Date.
        /// </summary>
        public DateTime? ReferenceDate  { get; internal set; }

        /// <summary>
        /// The key for identifying the transaction entry. Issued by RM, SOP, and POP
        /// </summary>
        string DepositID
        {
            get { return _transaction.DepositID; }
            set { _transaction.DepositID = value; }
        }

        /// <summary>
        ///  Available from GetBankAccountList()
        /// </summary>
        public DepositTypeEnum DepositType  // NOT REQUIRED IF CLIENT APP !- AR, BUT STILL GET VALUE FROM BANK SETTING
        {
            get
            {
                // Any transaction deposit type containing "teller", in any case, reads back as
                // Teller. Everything else, including values set by other code, reads as
                // Electronic. A null DepositType throws.
                return _transaction.DepositType.ToLower().Contains("teller") ? DepositTypeEnum.Teller : DepositTypeEnum.Electronic;
            }
            set
            {
                if (value == DepositTypeEnum.Teller)
                    _transaction.DepositType = "Teller";
                else
                    _transaction.DepositType = "Electronic";
            }
        }

        /// <summary>
        /// Unique bank account key.  Available from GetBankAccountList()
        /// </summary>
        public string BankAccountID // REQUIRED
        { 
            get { return _transaction.BankAccount; }
            set { _transaction.BankAccount = value; }
        }

        /// <summary>
        /// Returns the dollar amount of the transaction 
        /// </summary>
        public double Amount
        {
            // Each line is rounded to whole cents before summing. For example, 10.999 becomes
            // 1100 cents, and 0.29 becomes 29 cents.
            get
            {
                // round to two decimal places
                long iAmt = 0;
                foreach (var t in CashEntryDetails)
                    iAmt += (long)Math.Round(t.Amount * 100d, MidpointRounding.AwayFromZero);

                return iAmt / 100d;
            }
        }

        /// <summary>
        /// Description of transction. Required for {CASH_Receipt, CASH_Adjustment, or DISBERSEMENT}
        /// </summary>
        public string Description
        {
            get { return _transaction.Description; }
            set { _transaction.Description = value; }
        }

        /// <summary>
        /// Container for each line of the supported DepositType
        /// </summary>
        public List<CMEntryDetail> CashEntryDetails { get; private set; }

        /// <summary>
        /// This is the journal number
        /// </summary>
        internal short GLJournal { get; set; }

        /// <summary>
        /// Types of supported Deposits
        /// </summary>
        public enum DepositTypeEnum
        {
            /// <summary>
            /// An Electronic Deposit
            /// </summary>
            Electronic,

            /// <summary>
            /// A Teller Deposit
            /// </summary>
            Teller
        }
    }
}
