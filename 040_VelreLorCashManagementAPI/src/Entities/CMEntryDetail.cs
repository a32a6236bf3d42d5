using VelreLor.AccountingCore.Entities;
using System;

namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Cash Entry Deatils. Used to define the distribution of the payment or deposit amount into GL entries.
    /// </summary>
    public class CMEntryDetail
    {
        /// <summary>
        /// Public properties write straight into this wrapped cash detail.
        /// </summary>
        internal CMTCashDetail _cashDetail;

        /// <summary>
        /// Constructor for CMEntryDetail
        /// </summary>
        public CMEntryDetail()
        {
            _cashDetail = new CMTCashDetail();

            // The private setters force every detail to be a cash-receipts deposit, and callers
            // cannot change that.
            CashDetailType = CashDetailTypeEnum.Deposit;
            // The private enum values are assigned directly to the cash detail's Task and
            // CashDetailType properties, so those values must stay as they are.
            TaskSource = TaskSourceEnum.CashReceipts;
        }

        /// <summary>
        /// GL Cash account. Get from GetGLCashAccount() call
        /// </summary>
        public string GLCashAccount // REQUIRED
        {
            get { return _cashDetail.CashAccount; }
            set { _cashDetail.CashAccount = value; }
        }

        /// <summary>
        /// The amount assigned to this cash detail entry
        /// </summary>
        public double Amount  // REQUIRED
        {
            get { return _cashDetail.Amount; }
            set { _cashDetail.Amount = value; }
        }

        /// <summary>
        /// The type of this cash detail entry.
        /// </summary>
        private CashDetailTypeEnum CashDetailType  // REQUIRED
        {
            get { return _cashDetail.CashDetailType; }
            set { _cashDetail.CashDetailType = value; }
        }

        /// <summary>
        /// The app specific originating task. Could be multiple if the client application manages multiple forms that are tied back to cash.
        /// </summary>
        private TaskSourceEnum TaskSource  // NOT REQUIRED. ASSUMES LATEST VERSION OF TSCM
        {
            get { return _cashDetail.Task; }
            set { _cashDetail.Task = value; }
        }

        /// <summary>
        /// The application document key for identifying the transaction.  Issued by AR, SOP and POP.
        /// </summary>
        public uint PaymentID // REQUIRED
        {
            // The stored PaymentID is cast to uint, so a negative stored value wraps to a large
            // number.
            get { return (uint)_cashDetail.PaymentID; }
            set { _cashDetail.PaymentID = value; }
        }

        /// <summary>
        /// Gets or sets the accounting date to use for the transaction.
        /// </summary>
        public DateTime? AccountingDate  // NOT REQUIRED IF SAME - HEADER ACCTNG DATE IS USED AS DEFAULT IF VALUE IS NOT FOUND
        {
            get { return _cashDetail.AccountingDate; }
            set { _cashDetail.AccountingDate = value; }
        }

        /// <summary>
        /// Task Sources
        /// </summary>
        private enum TaskSourceEnum
        {
            /// <summary>
            /// Receipt
            /// </summary>
            CashReceipts = 0x1D,
        }

        /// <summary>
        /// Cash Detail Types
        /// </summary>
        private enum CashDetailTypeEnum
        {
            /// <summary>
            /// Deposit type cash detail
            /// </summary>
            Deposit = 3
        }
    }
}
