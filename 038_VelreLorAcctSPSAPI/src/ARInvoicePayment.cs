/*
 * Two data holders with no logic: one carries a payment amount for a customer's invoice, keyed by
 * date and sequence; the other carries customer contact details that only this assembly can create
 * or fill.
 */
using System;

namespace VelreLor.AcctSPSAPI
{
    public sealed class ARInvoicePayment
    {
        #region Constructors

        public ARInvoicePayment()
        {
        }

        #endregion

        public string Customer { get; set; }
        public DateTime InvoiceDate { get; set; }
        /// <summary>
        /// A ushort, so it holds 0 to 65535.
        /// </summary>
        public ushort InvoiceSequence { get; set; }
        public double AmountToPay { get; set; }
    }

    public sealed class ARPayer
    {
        /// <summary>
        /// Each string property starts empty rather than null, so a freshly built payer reads as
        /// blank text.
        /// </summary>
        internal ARPayer()
        {
            this.Contact = string.Empty;
            this.ContactName = string.Empty;
            this.ContactType = string.Empty;
            this.Customer = string.Empty;
        }

        public string Contact { get; internal set; }

        public string ContactName { get; internal set; }

        public string ContactType { get; internal set; }
        public string Customer { get; internal set; }
    }
}
