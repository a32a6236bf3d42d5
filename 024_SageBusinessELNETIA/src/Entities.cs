using System;
using System.Collections.Generic;

namespace Sage.Business.ELNETIA
{
  /// <summary>
  /// Every member in this catalogue is a static read-only property rather than a const. Callers in
  /// other assemblies therefore read the value at run time and do not inline it, so changing a name
  /// here takes effect without recompiling them. The attribute only stops the compiler from
  /// checking CLS rules for this type.
  /// </summary>
  [CLSCompliant(false)]
  public sealed class Entities
  {
    /// <summary>
    /// The private constructor blocks instances. This class and every nested class only group
    /// static members, and each repeats the same pattern.
    /// </summary>
    private Entities()
    {
    }

    #region APFileDetails class

    public sealed class APFileDetails
    {
      private APFileDetails()
      {
      }
      #region API

      /// <summary>
      /// Entity [Tables] declaration class for 
      /// [API] file type rela
      /// </summary>
      public sealed class API
      {
        private API()
        {
        }

        /// <summary>
        /// Dictionary name. API
        /// </summary>
        public static string DictionaryName
        {
          get { return "API"; }
        }

        /// <summary>
        /// Integer constant for the New Invoice Table file of the API (Accounts Payable Invoice) file type. Set to 1.
        /// </summary>
        public static int NewFileCode
        {
          // The file codes separate the new invoice file (1) from the history file (2) for the API
          // dictionary.
          get { return 1; }
        }

        /// <summary>
        /// Integer constant for the History Invoice Table file of the API (Accounts Payable Invoice) file type. Set to 2.
        /// </summary>
        public static int HistoryFileCode
        {
          get { return 2; }
        }

        #region New code used raw sql commands

        /// <summary>
        /// Parameter name. The API/INVC File being referenced as the new file
        /// </summary>
        public static string ParamNewFile
        {
          // These names already carry the @ prefix that raw SQL commands use for parameters.
          get { return "@APINewFile"; }
        }

        /// <summary>
        /// Parameter name. The API/INVH File being referenced as the History file
        /// </summary>
        public static string ParamHistoryFile
        {
          get { return "@APIHistoryFile"; }
        }
	        #endregion
      }
      #endregion

      #region APM

      /// <summary>
      /// Entity [Tables] declaration class for 
      /// [APM] file type rela
      /// </summary>
      public sealed class APM
      {
        private APM()
        {
        }

        /// <summary>
        /// Dictionary name. APM
        /// </summary>
        public static string DictionaryName
        {
          get { return "APM"; }
        }

        /// <summary>
        /// Integer constant for the APM (Custom Accounts Payable Type) File Type File Code. Set to 0
        /// </summary>
        public static int FileCode
        {
          // APM uses 0 as its file code, while the API file codes start at 1.
          get { return 0; }
        }
      }
      #endregion

    }

    #endregion

    #region APControls class
    /// <summary>
    /// Entity [Tables] declaration class for view [APControls].
    /// </summary>
    public sealed class APControls
    {
      private APControls()
      {
      }
      /// <summary>
      /// Entity name. Accounts Payable Controls
      /// </summary>
      public static string Name
      {
        get { return "APControls"; }
      }
      /// <summary>
      /// Special operation declaration class for [APControls] view.
      /// </summary>
      public sealed class EntityOperations
      {
        private EntityOperations()
        {
        }

        /// <summary>
        /// Operation name. GetAllControls 
        /// Raw SQL Operation
        /// </summary>
        public static string GetAllControls
        {
          // The property name and the value it returns differ. Callers have to use the property,
          // not the string "GetAllControls".
          get { return "GetAllAPControls"; }
        }

      }
      /// <summary>
      /// Fields declaration class for [APControls] view.
      /// </summary>
      public sealed class Fields
      {
        private Fields()
        {
        }

        /// <summary>
        /// Field name. VRFYHST 
        /// </summary>
        public static string VerifyHistory
        {
          get { return "VRFYHST"; }
        }
      }
    }
    #endregion
    #region PayableInvoices class
    /// <summary>
    /// Entity [Tables] declaration class for view [PayableInvoices].
    /// </summary>
    public sealed class PayableInvoices
    {
      private PayableInvoices()
      {
      }
      /// <summary>
      /// Entity name. Payable Invoices
      /// </summary>
      public static string Name
      {
        get { return "PayableInvoices"; }
      }
      /// <summary>
      /// Special operation declaration class for [PayableInvoices] view.
      /// </summary>
      public sealed class EntityOperations
      {
        private EntityOperations()
        {
        }

        /// <summary>
        /// Operation name. GetAllInvoicesFromMasterFile 
        /// Raw SQL Operation
        /// </summary>
        public static string GetAllInvoicesFromMasterFile
        {
          // The returned operation name ALLInvoicesMaster differs from the property name.
          get { return "ALLInvoicesMaster"; }
        }
        /// <summary>
        /// Operation name. GetAnInvoice 
        /// Raw SQL Operation
        /// </summary>
        public static string GetAnInvoice
        {
          get { return "GetInvoice"; }
        }

        /// <summary>
        /// Operation name : GetInvoiceState
        /// </summary>
        public static string GetInvoiceState
        {
          get { return "GetInvoiceState"; }
        }
        /// <summary>
        /// Operation name. GetInvoiceState#filename#_RAW
        /// This Operation is used to get an Invoice based on State
        /// </summary>
        public static string GetInvoiceStateFilename_Raw
        {
          // The #filename# token is part of the operation name, so it has to stay exactly as
          // written for any code that matches or replaces it.
          get { return "GetInvoiceState#filename#_RAW"; }
        }
        /// <summary>
        /// Operation name. GetDistributionsCompleteFlagNew_RAW
        /// This Operation is used to get an Invoice based on the distributions completed flag
        /// </summary>
        public static string GetDistributionsCompleteFlagNew_Raw
        {
          get { return "GetDistributionsCompleteFlagNew_RAW"; }
        }
        /// <summary>
        /// Operation name. GetInvoicePaymentMasterCheck_RAW
        /// This Operation is used to get an Invoice with Invoice Payments and Checks based on the check
        /// </summary>
        public static string GetInvoicePaymentMasterCheck_Raw
        {
          get { return "GetInvoicePaymentMasterCheck_RAW"; }
        }
        /// <summary>
        /// Operation name. GetInvoice#filename#_RAW
        /// This Operation is used to get an Invoice
        /// </summary>
        public static string GetInvoiceFilename_Raw
        {
          // This name carries the same #filename# token as the other _RAW operation names, so one
          // operation name covers more than one file.
          get { return "GetInvoice#filename#_RAW"; }
        }
        /// <summary>
        /// Operation name. GetDistributions#filename#_RAW
        /// This Operation is used to get Distributions of an Invoice
        /// </summary>
        public static string GetDistributionsFilename_Raw
        {
          get { return "GetDistributions#filename#_RAW"; }
        }
        /// <summary>
        /// Operation name. GetTaxDistributions#filename#_RAW
        /// This Operation is used to get Tax Distributions of an Invoice
        /// </summary>
        public static string GetTaxDistributionsFilename_Raw
        {
          get { return "GetTaxDistributions#filename#_RAW"; }
        }
        /// <summary>
        /// Operation name. GetInvoicePayment#filename#_RAW
        /// This Operation is used to get Invoice Payment Information
        /// </summary>
        public static string GetInvoicePaymentFilename_Raw
        {
          get { return "GetInvoicePayment#filename#_RAW"; }
        }
        /// <summary>
        /// Operation name. GetCheck#filename#_RAW
        /// This Operation is used to get a check
        /// </summary>
        public static string GetCheckFilename_Raw
        {
          get { return "GetCheck#filename#_RAW"; }
        }
        /// <summary>
        /// Operation Parameters declaration class for [PayableInvoices] operations.
        /// </summary>
        public sealed class EntityOperationsParameters
        {
          private EntityOperationsParameters()
          {
          }
          /// <summary>
          /// Operation Parameter name. Used for the parameter @VENDOR
          /// </summary>
          public static string Vendor
          {
            // The parameter names here carry the @ prefix, while the table field names below do
            // not. Mixing the two kinds of name would not bind.
            get { return "@VENDOR"; }
          }
          /// <summary>
          /// Operation Parameter name. Used for the parameter @INVOICE
          /// </summary>
          public static string Invoice
          {
            get { return "@INVOICE"; }
          }
          /// <summary>
          /// Operation Parameter name. Used for the parameter @CBANK
          /// </summary>
          public static string Bank
          {
            get { return "@CBANK"; }
          }
          /// <summary>
          /// Operation Parameter name. Used for the parameter @CHECK
          /// </summary>
          public static string Check
          {
            get { return "@CHECK"; }
          }
        }

      }
      /// <summary>
      /// Relation declaration class for [PayableInvoices]. Contains the embedded relation names
      /// for all of the one to one, and one to many relations that have been defined for this entity.
      /// </summary>
      public sealed class EntityRelations
      {
        private EntityRelations()
        {
        }

        /// <summary>
        /// Relation name. Invoices to Distributions.  Query used to accomplish this:
        /// "Vendor EQ 'XYZ' AND Invoice EQ '123'"
        /// </summary>
        public static string InvoiceToDistribution
        {
          get { return "InvoiceToDistributions"; }
        }

        /// <summary>
        /// Relation name. Distributions to Tax Distributions. Query used to accomplish this:
        /// "Vendor EQ 'XYZ' AND Invoice EQ '123' AND Sequence EQ '1'"
        /// </summary>
        public static string DistributionToDistributionTax
        {
          get { return "DistributionToDistributionTax"; }
        }
        /// <summary>
        /// Relation name. Invoice to Invoice Payment. Query used to accomplish this:
        /// "Vendor EQ 'XYZ' AND Invoice EQ '123'"
        /// </summary>
        public static string InvoiceToInvoicePayment
        {
          get { return "InvoiceToInvoicePayment"; }
        }
        /// <summary>
        /// Relation name. Invoice Payment to Check. Query used to accomplish this:
        /// "Bank EQ 'XYZ' AND Check EQ '123'"
        /// </summary>
        public static string InvoicePaymentToCheck
        {
          get { return "InvoicePaymentToCheck"; }
        }
      }
      /// <summary>
      /// Tables used by [PayableInvoices]. Contains a InvoiceTable class.
      /// </summary>
      public sealed class InvoiceTable
      {
        private InvoiceTable()
        {
        }
        /// <summary>
        /// Table name. PayableInvoices
        /// </summary>
        public static string Name
        {
          // This table name is the same string as the entity Name above, but it is a separate
          // property. Changing one does not change the other.
          get { return "PayableInvoices"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableInvoices ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Vendor of an invoice. OIVND
          /// </summary>
          public static string Vendor
          {
            get { return "OIVND"; }
          }
          /// <summary>
          /// Field name. Invoice of an invoice invoice. OIINV
          /// </summary>
          public static string Invoice
          {
            get { return "OIINV"; }
          }
          /// <summary>
          /// Field name. Description of an invoice. OIDESC
          /// </summary>
          public static string Description
          {
            get { return "OIDESC"; }
          }
          /// <summary>
          /// Field name. Status of an invoice. OISTAT
          /// </summary>
          public static string Status
          {
            get { return "OISTAT"; }
          }
          /// <summary>
          /// Field name. Amount of an invoice. OIAMT
          /// </summary>
          public static string Amount
          {
            get { return "OIAMT"; }
          }
          /// <summary>
          /// Field name. Tax of an invoice. OITAX
          /// </summary>
          public static string Tax
          {
            get { return "OITAX"; }
          }
          /// <summary>
          /// Field name. Discount Offered of an invoice. OIDSC
          /// </summary>
          public static string DiscountOffered
          {
            get { return "OIDSC"; }
          }
          /// <summary>
          /// Field name. Retainage of an invoice. OIRET
          /// </summary>
          public static string Retainage
          {
            get { return "OIRET"; }
          }

          /// <summary>
          /// Field name. Workers Comp of an invoice. OIMDED
          /// </summary>
          public static string WorkersComp
          {
            get { return "OIMDED"; }
          }
          /// <summary>
          /// Field name. Amount paid on an invoice. OIAMTPD
          /// </summary>
          public static string AmountPaid
          {
            get { return "OIAMTPD"; }
          }
          /// <summary>
          /// Field name. Tax paid on an invoice. OITAXPD
          /// </summary>
          public static string TaxPaid
          {
            get { return "OITAXPD"; }
          }
          /// <summary>
          /// Field name. Discount Taken on an invoice. OIDSCT
          /// </summary>
          public static string DiscountTaken
          {
            get { return "OIDSCT"; }
          }
          /// <summary>
          /// Field name. Discount Lost on an invoice. OIDSCL
          /// </summary>
          public static string DiscountLost
          {
            get { return "OIDSCL"; }
          }
          /// <summary>
          /// Field name. Retainage Held on an invoice. OIRETH
          /// </summary>
          public static string RetainageHeld
          {
            get { return "OIRETH"; }
          }
          /// <summary>
          /// Field name. Retainage Paid on an invoice. OIRETPD
          /// </summary>
          public static string RetainagePaid
          {
            get { return "OIRETPD"; }
          }
          /// <summary>
          /// Field name. Workers Comp Applied on an invoice. OIMDEDA
          /// </summary>
          public static string WorkersCompApplied
          {
            get { return "OIMDEDA"; }
          }
          /// <summary>
          /// Field name. misc deduction 2 on an invoice. OIPPSD
          /// </summary>
          public static string MiscDeduction2
          {
            get { return "OIPPSD"; }
          }

          /// <summary>
          /// Field name. Invoice Date of an invoice. OIDATE
          /// </summary>
          public static string InvoiceDate
          {
            get { return "OIDATE"; }
          }
          /// <summary>
          /// Field name. Date received of an invoice. OIDTRCV
          /// </summary>
          public static string DateReceived
          {
            get { return "OIDTRCV"; }
          }
          /// <summary>
          /// Field name. Discount Date of an invoice. OISCDT
          /// </summary>
          public static string DiscountDate
          {
            get { return "OISCDT"; }
          }
          /// <summary>
          /// Field name. Payment Date of an invoice. OIPMTDT
          /// </summary>
          public static string PaymentDate
          {
            get { return "OIPMTDT"; }
          }
          /// <summary>
          /// Field name. Accounting Date of an invoice. OIACCDT
          /// </summary>
          public static string AccountingDate
          {
            get { return "OIACCDT"; }
          }
          /// <summary>
          /// Field name. Application of origin of an invoice. OIAPPL
          /// </summary>
          public static string ApplicationOfOrigin
          {
            get { return "OIAPPL"; }
          }
          /// <summary>
          /// Field name. Batch number of an invoice. OIBATCH
          /// </summary>
          public static string Batch
          {
            get { return "OIBATCH"; }
          }
          /// <summary>
          /// Field name. Batch source of an invoice. OISRC
          /// </summary>
          public static string BatchSource
          {
            get { return "OISRC"; }
          }
          /// <summary>
          /// Field name. DP Location of an invoice. OIDPLOC
          /// </summary>
          public static string DPLocation
          {
            get { return "OIDPLOC"; }
          }
          /// <summary>
          /// Field name. DP Map ID of an invoice. OIDPMAP
          /// </summary>
          public static string DPMapID
          {
            get { return "OIDPMAP"; }
          }

          /// <summary>
          /// Field name. Run number of an invoice. OIRUN
          /// </summary>
          public static string Run
          {
            get { return "OIRUN"; }
          }
          /// <summary>
          /// Field name. Sequence number of an invoice. OISEQ
          /// </summary>
          public static string Sequence
          {
            get { return "OISEQ"; }
          }
          /// <summary>
          /// Field name. Pending invoice of an invoice. OIPNDNG
          /// </summary>
          public static string PendingInvoice
          {
            get { return "OIPNDNG"; }
          }
          /// <summary>
          /// Field name. Session of an invoice. OISESSN
          /// </summary>
          public static string Session
          {
            get { return "OISESSN"; }
          }
          /// <summary>
          /// Field name. Duedate of an invoice. OIDUEDT
          /// </summary>
          public static string DueBackDate
          {
            get { return "OIDUEDT"; }
          }
          /// <summary>
          /// Field name. Completed of an invoice. OICMPLT
          /// </summary>
          public static string Completed
          {
            get { return "OICMPLT"; }
          }
          /// <summary>
          /// Field name. Approved of an invoice. OIAPRVD
          /// </summary>
          public static string Approved
          {
            get { return "OIAPRVD"; }
          }
          /// <summary>
          /// Field name. Invoice code1 of an invoice. OICODE1
          /// </summary>
          public static string InvoiceCode1
          {
            get { return "OICODE1"; }
          }
          /// <summary>
          /// Field name. Invoice code2 of an invoice. OICODE2
          /// </summary>
          public static string InvoiceCode2
          {
            get { return "OICODE2"; }
          }
          /// <summary>
          /// Field name. Journal of an invoice. OIOJRN
          /// </summary>
          public static string Journal
          {
            get { return "OIOJRN"; }
          }
          /// <summary>
          /// Field name. summary payee name of an invoice. OISNAME
          /// </summary>
          public static string SummaryPayeeName
          {
            get { return "OISNAME"; }
          }
          /// <summary>
          /// Field name. summary payee address1 of an invoice. OISADR1
          /// </summary>
          public static string SummaryPayeeAddress1
          {
            get { return "OISADR1"; }
          }
          /// <summary>
          /// Field name. summary payee address2 of an invoice. OISADR2
          /// </summary>
          public static string SummaryPayeeAddress2
          {
            get { return "OISADR2"; }
          }
          /// <summary>
          /// Field name. summary payee city of an invoice. OISCITY
          /// </summary>
          public static string SummaryPayeeCity
          {
            get { return "OISCITY"; }
          }
          /// <summary>
          /// Field name. summary payee state of an invoice. OISST
          /// </summary>
          public static string SummaryPayeeState
          {
            get { return "OISST"; }
          }
          /// <summary>
          /// Field name. summary payee zip of an invoice. OISZIP
          /// </summary>
          public static string SummaryPayeeZip
          {
            get { return "OISZIP"; }
          }
          /// <summary>
          /// Field name. Generation date of an invoice. OIGENDT
          /// </summary>
          public static string GenerationDate
          {
            get { return "OIGENDT"; }
          }
          /// <summary>
          /// Field name. hold status of an invoice. OIHOLD
          /// </summary>
          public static string OnHoldStatus
          {
            get { return "OIHOLD"; }
          }
          /// <summary>
          /// Field name. included for payment flag of an invoice. OINCLD
          /// </summary>
          public static string IncludedForPayment
          {
            get { return "OINCLD"; }
          }
          /// <summary>
          /// Field name. Amount to pay of an invoice. OIPAMT
          /// </summary>
          public static string PmtAmount
          {
            get { return "OIPAMT"; }
          }
          /// <summary>
          /// Field name. Retainage to pay of an invoice. OIPRETP
          /// </summary>
          public static string PmtRetainageToPay
          {
            get { return "OIPRETP"; }
          }
          /// <summary>
          /// Field name. discount to apply of an invoice. OIPDSC
          /// </summary>
          public static string PmtDiscToApply
          {
            get { return "OIPDSC"; }
          }
          /// <summary>
          /// Field name. retainage to hold of an invoice. OIPRETH
          /// </summary>
          public static string PmtRetainageHold
          {
            get { return "OIPRETH"; }
          }
          /// <summary>
          /// Field name. Workers Comp deduction to pay of an invoice. OIPMDED
          /// </summary>
          public static string PmtWorkersCompDeduction
          {
            get { return "OIPMDED"; }
          }
          /// <summary>
          /// Field name. Payment memo of an invoice. OIMEMO
          /// </summary>
          public static string PaymentMemo
          {
            get { return "OIMEMO"; }
          }
          /// <summary>
          /// Field name. Skip Amount Verification of an invoice. OISAMTV
          /// </summary>
          public static string SkipAmountVerification
          {
            get { return "OISAMTV"; }
          }
          /// <summary>
          /// Field name. Pretax of an invoice. OIPRTX
          /// </summary>
          public static string PreTax
          {
            get { return "OIPRTX"; }
          }
          /// <summary>
          /// Field name. Pretaxpaid of an invoice. OIPRTXPD
          /// </summary>
          public static string PreTaxPaid
          {
            get { return "OIPRTXPD"; }
          }
          /// <summary>
          /// Field name. State of an invoice. OISTATE
          /// </summary>
          public static string State
          {
            get { return "OISTATE"; }
          }
        }
        /// <summary>
        /// States used by [PayableInvoices] table. Contains constants to pass into the State field.
        /// </summary>
        /// <remarks>
        /// The pending states reflect how many of the invoice's distributions have been completed.
        /// The PartiallyPaid indicates that an invoice is in the process of being partially paid, FullyPaid indicates that an invoice is fully paid.
        /// MovedToHistory indicates that an invoice has been moved to the History File.
        /// </remarks>
        public enum StateType
        {
          /// <summary>
          /// Constant used for the variant of the invoice state, "Unknown". Set to "0".
          /// </summary>
          Unknown = 0,
          /// <summary>
          /// Constant used for the variant of the invoice state, "PendingZeroDistsCompleted". Set to 1.
          /// </summary>
          PendingZeroDistsCompleted = 1,
          /// <summary>
          /// Constant used for the variant of the invoice state, "PendingSomeNotAllDistsCompleted". Set to 2.
          /// </summary>
          PendingSomeNotAllDistsCompleted = 2,
          /// <summary>
          /// Constant used for the variant of the invoice state, "PendingAllDistsCompleted". Set to 3.
          /// </summary>
          PendingAllDistsCompleted = 3,
          /// <summary>
          /// Constant used for the variant of the invoice state, "Completed". Set to 4.
          /// </summary>
          Completed = 4,
          /// <summary>
          /// Constant used for the variant of the invoice state, "Posted". Set to 5.
          /// </summary>
          Posted = 5,
          /// <summary>
          /// Constant used for the variant of the invoice state, "PartiallyPaid". Set to 6.
          /// </summary>
          PartiallyPaid = 6,
          /// <summary>
          /// Constant used for the variant of the invoice state, "FullyPaid". Set to 7.
          /// </summary>
          FullyPaid = 7,
          /// <summary>
          /// Constant used for the variant of the invoice state, "MovedToHistory". Set to 8.
          /// </summary>
          MovedToHistory = 8
        }
        /// <summary>
        /// Constants used by [PayableInvoices] table. Contains constants to pass into the Status field.
        /// </summary>
        /// <remarks>
        /// For the purposes of this program we have 2 possible statusses for the account payables invoice: OPEN and FULLY PAID
        /// </remarks>
        public enum StatusType
        {
          /// <summary>
          /// Constant used for the variant of the invoice status, "OPEN". Set to "1".
          /// </summary>
          Open = 1,
          /// <summary>
          /// Constant used for the variant of the invoice status, "FULLY PAID". Set to "2".
          /// </summary>
          FullyPaid = 2
        }
      }
      /// <summary>
      /// Tables used by [PayableInvoices]. Contains a DistributionTable class.
      /// </summary>
      public sealed class DistributionTable
      {
        /// <summary>
        /// The distribution table shares the vendor and invoice key with the invoice table. Its
        /// Sequence field is the one the tax distribution relation matches on.
        /// </summary>
        private DistributionTable()
        {
        }
        /// <summary>
        /// Table name. PayableInvoiceDistributions
        /// </summary>
        public static string Name
        {
          get { return "PayableInvoiceDistributions"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableInvoiceDistributions ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Vendor of an invoice distribution. ODVND
          /// </summary>
          public static string Vendor
          {
            get { return "ODVND"; }
          }
          /// <summary>
          /// Field name. Invoice of an invoice distribution. ODINV
          /// </summary>
          public static string Invoice
          {
            get { return "ODINV"; }
          }
          /// <summary>
          /// Field name. Sequence of an invoice distribution. ODDSEQ
          /// </summary>
          public static string Sequence
          {
            get { return "ODDSEQ"; }
          }
          /// <summary>
          /// Field name. Description of an invoice distribution. ODDESC
          /// </summary>
          public static string Description
          {
            get { return "ODDESC"; }
          }
          /// <summary>
          /// Field name. Status of an invoice distribution. ODSTAT
          /// </summary>
          public static string Status
          {
            get { return "ODSTAT"; }
          }
          /// <summary>
          /// Field name. Amount of an invoice distribution. ODAMT
          /// </summary>
          public static string Amount
          {
            get { return "ODAMT"; }
          }
          /// <summary>
          /// Field name. Taxgroup of an invoice distribution. ODTAXGRP
          /// </summary>
          public static string TaxGroup
          {
            get { return "ODTAXGRP"; }
          }
          /// <summary>
          /// Field name. Tax of an invoice distribution. ODTAX
          /// </summary>
          public static string Tax
          {
            get { return "ODTAX"; }
          }
          /// <summary>
          /// Field name. Tax Liability of an invoice distribution. ODTXLB
          /// </summary>
          public static string TaxLiability
          {
            get { return "ODTXLB"; }
          }
          /// <summary>
          /// Field name. Discount Offered of an invoice distribution. ODDSC
          /// </summary>
          public static string DiscountOffered
          {
            get { return "ODDSC"; }
          }
          /// <summary>
          /// Field name. Retainage of an invoice distribution. ODRET
          /// </summary>
          public static string Retainage
          {
            get { return "ODRET"; }
          }
          /// <summary>
          /// Field name. Workers Comp of an invoice distribution. ODMDED
          /// </summary>
          public static string WorkersComp
          {
            get { return "ODMDED"; }
          }
          /// <summary>
          /// Field name. misc deduction 2 of an invoice distribution. ODPPS
          /// </summary>
          public static string MiscDeduction2
          {
            get { return "ODPPS"; }
          }
          /// <summary>
          /// Field name. Amount paid of an invoice distribution. ODAMTPD
          /// </summary>
          public static string AmountPaid
          {
            get { return "ODAMTPD"; }
          }
          /// <summary>
          /// Field name. Taxpaid of an invoice distribution. ODTAXPD
          /// </summary>
          public static string TaxPaid
          {
            get { return "ODTAXPD"; }
          }
          /// <summary>
          /// Field name. Taxliability accounted of an invoice distribution. ODTXLBA
          /// </summary>
          public static string TaxLiabilityAccounted
          {
            get { return "ODTXLBA"; }
          }
          /// <summary>
          /// Field name. Discount taken of an invoice distribution. ODDSCT
          /// </summary>
          public static string DiscountTaken
          {
            get { return "ODDSCT"; }
          }
          /// <summary>
          /// Field name. Discount lost of an invoice distribution. ODDSCL
          /// </summary>
          public static string DiscountLost
          {
            get { return "ODDSCL"; }
          }
          /// <summary>
          /// Field name. Retainage held of an invoice distribution. ODRETH
          /// </summary>
          public static string RetainageHeld
          {
            get { return "ODRETH"; }
          }
          /// <summary>
          /// Field name. Retainag paid of an invoice distribution. ODRETPD
          /// </summary>
          public static string RetainagePaid
          {
            get { return "ODRETPD"; }
          }
          /// <summary>
          /// Field name. Workerscomp of an invoice distribution. ODMDEDA
          /// </summary>
          public static string WorkersCompApplied
          {
            get { return "ODMDEDA"; }
          }
          /// <summary>
          /// Field name. misc deduction2 of an invoice distribution. ODPPSD
          /// </summary>
          public static string MiscDeduction2Deducted
          {
            get { return "ODPPSD"; }
          }
          /// <summary>
          /// Field name. Exempt1099 of an invoice distribution. ODEXMPT
          /// </summary>
          public static string Exempt1099
          {
            get { return "ODEXMPT"; }
          }
          /// <summary>
          /// Field name. Approval ID of an invoice distribution. ODAUTH
          /// </summary>
          public static string ApprovalID
          {
            get { return "ODAUTH"; }
          }
          /// <summary>
          /// Field name. Completed of an invoice distribution. ODCMPLT
          /// </summary>
          public static string Completed
          {
            get { return "ODCMPLT"; }
          }
          /// <summary>
          /// Field name. Approved of an invoice distribution. ODAPRVD
          /// </summary>
          public static string Approved
          {
            get { return "ODAPRVD"; }
          }
          /// <summary>
          /// Field name. Distribution code of an invoice distribution. ODCODE
          /// </summary>
          public static string DistCode
          {
            get { return "ODCODE"; }
          }
          /// <summary>
          /// Field name. GL Expense account of an invoice distribution. ODGLEXP
          /// </summary>
          public static string GLExpenseAccount
          {
            get { return "ODGLEXP"; }
          }
          /// <summary>
          /// Field name. GL A/P account of an invoice distribution. ODGLAP
          /// </summary>
          public static string GLAPAccount
          {
            get { return "ODGLAP"; }
          }
          /// <summary>
          /// Field name. GL retainage payble account of an invoice distribution. ODGLRP
          /// </summary>
          public static string GLRetainagePayableAccount
          {
            get { return "ODGLRP"; }
          }
          /// <summary>
          /// Field name. GL workerscomp credit account of an invoice distribution. ODGLMDC
          /// </summary>
          public static string GLWorkersCompCreditAccount
          {
            get { return "ODGLMDC"; }
          }
          /// <summary>
          /// Field name. GL prefixa of an invoice distribution. ODGLA
          /// </summary>
          public static string GLPrefixA
          {
            // GLPrefixA, GLPrefixAB and GLPrefixABC hold the account prefix at growing depths.
            // They sit beside the separate GLPrefix, GLExpenseAccountBase and GLAPAccountBase
            // fields.
            get { return "ODGLA"; }
          }
          /// <summary>
          /// Field name. GL prefixab of an invoice distribution. ODGLAB
          /// </summary>
          public static string GLPrefixAB
          {
            get { return "ODGLAB"; }
          }
          /// <summary>
          /// Field name. GL prefixabc of an invoice distribution. ODGLABC
          /// </summary>
          public static string GLPrefixABC
          {
            get { return "ODGLABC"; }
          }
          /// <summary>
          /// Field name. JC job of an invoice distribution. ODJCJOB
          /// </summary>
          public static string JCJob
          {
            get { return "ODJCJOB"; }
          }
          /// <summary>
          /// Field name. JC extra of an invoice distribution. ODJCEXT
          /// </summary>
          public static string JCExtra
          {
            get { return "ODJCEXT"; }
          }
          /// <summary>
          /// Field name. JC cost code of an invoice distribution. ODJCPHS
          /// </summary>
          public static string JCCostCode
          {
            get { return "ODJCPHS"; }
          }
          /// <summary>
          /// Field name. JC category of an invoice distribution. ODJCCAT
          /// </summary>
          public static string JCCategory
          {
            get { return "ODJCCAT"; }
          }
          /// <summary>
          /// Field name. JC commitment of an invoice distribution. ODJCSUB
          /// </summary>
          public static string JCCommitment
          {
            get { return "ODJCSUB"; }
          }
          /// <summary>
          /// Field name. JC commitment item of an invoice distribution. ODJCLIN
          /// </summary>
          public static string JCCommitmentItem
          {
            get { return "ODJCLIN"; }
          }
          /// <summary>
          /// Field name. JC units of an invoice distribution. ODJCUNT
          /// </summary>
          public static string JCUnits
          {
            get { return "ODJCUNT"; }
          }
          /// <summary>
          /// Field name. JC unit cost of an invoice distribution. ODJCUC
          /// </summary>
          public static string JCUnitCost
          {
            get { return "ODJCUC"; }
          }
          /// <summary>
          /// Field name. JC draw of an invoice distribution. ODJCDRW
          /// </summary>
          public static string JCDraw
          {
            get { return "ODJCDRW"; }
          }
          /// <summary>
          /// Field name. EQ ID of an invoice distribution. ODEQID
          /// </summary>
          public static string EQID
          {
            get { return "ODEQID"; }
          }
          /// <summary>
          /// Field name. EQ costcode of an invoice distribution. ODEQCOS
          /// </summary>
          public static string EQCostCode
          {
            get { return "ODEQCOS"; }
          }
          /// <summary>
          /// Field name. Memo cost code of an invoice distribution. ODEQMEM
          /// </summary>
          public static string EQMemoCostCode
          {
            get { return "ODEQMEM"; }
          }
          /// <summary>
          /// Field name. EQ misc entry 1 of an invoice distribution. ODEQQC1
          /// </summary>
          public static string EQMiscEntry1
          {
            get { return "ODEQQC1"; }
          }
          /// <summary>
          /// Field name. EQ misc entry 1 units of an invoice distribution. ODEQQU1
          /// </summary>
          public static string EQMiscEntryUnits1
          {
            get { return "ODEQQU1"; }
          }

          /// <summary>
          /// Field name. EQ misc entry 2 of an invoice distribution. ODEQQC2
          /// </summary>
          public static string EQMiscEntry2
          {
            get { return "ODEQQC2"; }
          }
          /// <summary>
          /// Field name. EQ misc entry 2 units of an invoice distribution. ODEQQU2
          /// </summary>
          public static string EQMiscEntryUnits2
          {
            get { return "ODEQQU2"; }
          }
          /// <summary>
          /// Field name. EQ meter of an invoice distribution. ODEQMET
          /// </summary>
          public static string EQMeter
          {
            get { return "ODEQMET"; }
          }
          /// <summary>
          /// Field name. BL standard item of an invoice distribution. ODBLSTI
          /// </summary>
          public static string BLStandardItem
          {
            get { return "ODBLSTI"; }
          }
          /// <summary>
          /// Field name. not used of an invoice distribution. ODNOUSE
          /// </summary>
          public static string NotUsed
          {
            get { return "ODNOUSE"; }
          }
          /// <summary>
          /// Field name. PM Chargebacks of an invoice distribution. ODPMCHB
          /// </summary>
          public static string PMChargeBacks
          {
            get { return "ODPMCHB"; }
          }
          /// <summary>
          /// Field name. PM Property of an invoice distribution. ODPMPTY
          /// </summary>
          public static string PMProperty
          {
            get { return "ODPMPTY"; }
          }
          /// <summary>
          /// Field name. PM Units of an invoice distribution. ODPMUNT
          /// </summary>
          public static string PMUnits
          {
            get { return "ODPMUNT"; }
          }

          /// <summary>
          /// Field name. PM Leases of an invoice distribution. ODPMLSE
          /// </summary>
          public static string PMLease
          {
            get { return "ODPMLSE"; }
          }
          /// <summary>
          /// Field name. PM Lease Revisions of an invoice distribution. ODPMLRV
          /// </summary>
          public static string PMLeaseRevision
          {
            get { return "ODPMLRV"; }
          }
          /// <summary>
          /// Field name. PM Leases and revisions of an invoice distribution. ODPMLNRV
          /// </summary>
          public static string PMLeaseAndRevision
          {
            get { return "ODPMLNRV"; }
          }
          /// <summary>
          /// Field name. PM Tenants of an invoice distribution. ODPMTNT
          /// </summary>
          public static string PMTenant
          {
            get { return "ODPMTNT"; }
          }
          /// <summary>
          /// Field name. PM Charge type of an invoice distribution. ODPMCHT
          /// </summary>
          public static string PMChargeType
          {
            get { return "ODPMCHT"; }
          }
          /// <summary>
          /// Field name. PM Charge Date of an invoice distribution. ODPMCHD
          /// </summary>
          public static string PMChargeDate
          {
            get { return "ODPMCHD"; }
          }
          /// <summary>
          /// Field name. PM Item ID of an invoice distribution. ODPMIID
          /// </summary>
          public static string PMItemID
          {
            get { return "ODPMIID"; }
          }
          /// <summary>
          /// Field name. PM Chargeback description of an invoice distribution. ODPMCBD
          /// </summary>
          public static string PMChargeBackDescription
          {
            get { return "ODPMCBD"; }
          }
          /// <summary>
          /// Field name. PM Markup percent of an invoice distribution. ODPMMUP
          /// </summary>
          public static string PMMarkupPercent
          {
            get { return "ODPMMUP"; }
          }
          /// <summary>
          /// Field name. PM Markup Amount of an invoice distribution. ODPMMUA
          /// </summary>
          public static string PMMarkupAmount
          {
            get { return "ODPMMUA"; }
          }
          /// <summary>
          /// Field name. PM Markup Charge Type of an invoice distribution. ODPMMCT
          /// </summary>
          public static string PMMarkupChargeType
          {
            get { return "ODPMMCT"; }
          }
          /// <summary>
          /// Field name. Bank account of an invoice distribution. ODBANK
          /// </summary>
          public static string BankAccount
          {
            get { return "ODBANK"; }
          }
          /// <summary>
          /// Field name. Joint payee of an invoice distribution. ODJNAME
          /// </summary>
          public static string JointPayee
          {
            get { return "ODJNAME"; }
          }
          /// <summary>
          /// Field name. Allcocation name of an invoice distribution. ODALLOC
          /// </summary>
          public static string AllocationName
          {
            get { return "ODALLOC"; }
          }
          /// <summary>
          /// Field name. hold status of an invoice distribution. ODHOLD
          /// </summary>
          public static string OnHoldStatus
          {
            get { return "ODHOLD"; }
          }
          /// <summary>
          /// Field name. final lien waiver of an invoice distribution. ODLFW
          /// </summary>
          public static string FinalLienWaiver
          {
            get { return "ODLFW"; }
          }
          /// <summary>
          /// Field name. included for payment flag of an invoice distribution. ODINCLD
          /// </summary>
          public static string IncludedForPayment
          {
            get { return "ODINCLD"; }
          }
          /// <summary>
          /// Field name. Amount to pay of an invoice distribution. ODPAMT
          /// </summary>
          public static string PmttAmount
          {
            // The property name is spelled PmttAmount here, unlike PmtAmount on the invoice table.
            // Callers have to use this exact name.
            get { return "ODPAMT"; }
          }
          /// <summary>
          /// Field name. Retainage to pay of an invoice distribution. ODPRETP
          /// </summary>
          public static string PmtRetainageToPay
          {
            get { return "ODPRETP"; }
          }
          /// <summary>
          /// Field name. Discount to apply of an invoice distribution. ODPDSC
          /// </summary>
          public static string PmtDiscountToApply
          {
            get { return "ODPDSC"; }
          }
          /// <summary>
          /// Field name. Retainage to hold of an invoice distribution. ODPRETH
          /// </summary>
          public static string PmtRetainageHold
          {
            get { return "ODPRETH"; }
          }
          /// <summary>
          /// Field name. Workers Comp to Deduct of an invoice distribution. ODPMDED
          /// </summary>
          public static string PmtWorkersCompToDeduct
          {
            get { return "ODPMDED"; }
          }
          /// <summary>
          /// Field name. included for payment flag of an invoice distribution. ODORINC
          /// </summary>
          public static string ORIncludedforPayment
          {
            // These OR-prefixed fields mirror the Pmt fields above one for one. Each is a
            // different column, and none is an alias.
            get { return "ODORINC"; }
          }
          /// <summary>
          /// Field name. Amount to pay of an invoice distribution. ODORPA
          /// </summary>
          public static string ORPmtAmount
          {
            get { return "ODORPA"; }
          }
          /// <summary>
          /// Field name. Retainage to pay of an invoice distribution. ODORPRP
          /// </summary>
          public static string ORPmtRetainageToPay
          {
            get { return "ODORPRP"; }
          }
          /// <summary>
          /// Field name. discount to apply of an invoice distribution. ODORDSC
          /// </summary>
          public static string ORPmtDiscountToApply
          {
            get { return "ODORDSC"; }
          }
          /// <summary>
          /// Field name. retainage to hold of an invoice distribution. ODORPRH
          /// </summary>
          public static string ORPmtRetainageHold
          {
            get { return "ODORPRH"; }
          }
          /// <summary>
          /// Field name. Workers comp to deduct of an invoice distribution. ODORPMD
          /// </summary>
          public static string ORPmtWorkersCompToDeduct
          {
            get { return "ODORPMD"; }
          }

          /// <summary>
          /// Field name. Upgrade flags of an invoice distribution. ODFLAGS
          /// </summary>
          public static string UpgradeFlags
          {
            get { return "ODFLAGS"; }
          }
          /// <summary>
          /// Field name. Pretax of an invoice distribution. ODPRTX
          /// </summary>
          public static string PreTax
          {
            get { return "ODPRTX"; }
          }
          /// <summary>
          /// Field name. GL Prefix of an invoice distribution. ODGLPRFX
          /// </summary>
          public static string GLPrefix
          {
            get { return "ODGLPRFX"; }
          }
          /// <summary>
          /// Field name. GL expense account of an invoice distribution. ODGLEXPB
          /// </summary>
          public static string GLExpenseAccountBase
          {
            get { return "ODGLEXPB"; }
          }
          /// <summary>
          /// Field name. GLAP acount of an invoice distribution. ODGLAPB
          /// </summary>
          public static string GLAPAccountBase
          {
            get { return "ODGLAPB"; }
          }

        }
      }

      /// <summary>
      /// Tables used by [PayableInvoices]. Contains a TaxDistributionTable class.
      /// </summary>
      public sealed class TaxDistributionTable
      {
        private TaxDistributionTable()
        {
        }
        /// <summary>
        /// Table name. PayableInvoiceTaxDistributions
        /// </summary>
        public static string Name
        {
          get { return "PayableInvoiceTaxDistributions"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableInvoiceTaxDistributions ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Vendor of an invoice tax distribution. OTVND
          /// </summary>
          public static string Vendor
          {
            get { return "OTVND"; }
          }
          /// <summary>
          /// Field name. Invoice of an invoice tax distribution. OTINV
          /// </summary>
          public static string Invoice
          {
            get { return "OTINV"; }
          }
          /// <summary>
          /// Field name. Sequence of an invoice tax distribution. OTDSEQ
          /// </summary>
          public static string Sequence
          {
            get { return "OTDSEQ"; }
          }
          /// <summary>
          /// Field name. Number of an invoice tax distribution. OTNUM
          /// </summary>
          public static string Number
          {
            get { return "OTNUM"; }
          }
          /// <summary>
          /// Field name. Item of an invoice tax distribution. OTAX
          /// </summary>
          public static string Item
          {
            get { return "OTAX"; }
          }

          /// <summary>
          /// Field name. Tax amount of an invoice tax distribution. OTTAMT
          /// </summary>
          public static string TaxAmount
          {
            get { return "OTTAMT"; }
          }
          /// <summary>
          /// Field name. Tax amount paid on an invoice tax distribution. OTAMTPD
          /// </summary>
          public static string TaxAmountPaid
          {
            get { return "OTAMTPD"; }
          }
          /// <summary>
          /// Field name. Tax retainage on an invoice tax distribution. OTRAMT
          /// </summary>
          public static string TaxRetainage
          {
            get { return "OTRAMT"; }
          }
          /// <summary>
          /// Field name. Tax retainage paid on an invoice tax distribution. OTRAMTP
          /// </summary>
          public static string TaxRetainagePaid
          {
            get { return "OTRAMTP"; }
          }
          /// <summary>
          /// Field name. Tax liability on an invoice tax distribution. OTTXLB
          /// </summary>
          public static string TaxLiability
          {
            get { return "OTTXLB"; }
          }
          /// <summary>
          /// Field name. Tax liability accounted on an invoice tax distribution. OTTXLBA
          /// </summary>
          public static string TaxLiabilityAccounted
          {
            get { return "OTTXLBA"; }
          }
          /// <summary>
          /// Field name. Tax liability on retainage on an invoice tax distribution. OTRLB
          /// </summary>
          public static string TaxLiabilityOnRetainage
          {
            get { return "OTRLB"; }
          }

          /// <summary>
          /// Field name. Tax liability on retainage accounted on an invoice tax distribution. OTRLBA
          /// </summary>
          public static string TaxLiabilityOnRetainageAccounted
          {
            get { return "OTRLBA"; }
          }
          /// <summary>
          /// Field name. GL Debit account of an invoice tax distribution. OTDRACT
          /// </summary>
          public static string GLDebitAccount
          {
            get { return "OTDRACT"; }
          }
          /// <summary>
          /// Field name. GL Credit account of an invoice tax distribution. OTCRACT
          /// </summary>
          public static string GLCreditAccount
          {
            get { return "OTCRACT"; }
          }
          /// <summary>
          /// Field name. GL retainage debit account of an invoice tax distribution. OTRDACT
          /// </summary>
          public static string GLRetainageDebitAccount
          {
            get { return "OTRDACT"; }
          }
          /// <summary>
          /// Field name. GL retainage credit account of an invoice tax distribution. OTRCACT
          /// </summary>
          public static string GLRetainageCreditAccount
          {
            get { return "OTRCACT"; }
          }
          /// <summary>
          /// Field name. Exclude tax to JC of an invoice tax distribution. OTNCOST
          /// </summary>
          public static string ExcludeTaxToJC
          {
            get { return "OTNCOST"; }
          }
          /// <summary>
          /// Field name. Tracking tax retainage inAP of an invoice tax distribution. OTAPRET
          /// </summary>
          public static string TrackingTaxRetainageInAP
          {
            get { return "OTAPRET"; }
          }
        }
      }

      /// <summary>
      /// Tables used by [PayableInvoices]. Contains a InvoicePaymentTable class.
      /// </summary>
      public sealed class InvoicePaymentTable
      {
        private InvoicePaymentTable()
        {
        }
        /// <summary>
        /// Table name. PayableInvoicePayment
        /// </summary>
        public static string Name
        {
          get { return "PayableInvoicePayment"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableInvoicePayment ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Vendor of an invoice payment. PIVND
          /// </summary>
          public static string Vendor
          {
            get { return "PIVND"; }
          }
          /// <summary>
          /// Field name. Invoice of an invoice payment. PIINV
          /// </summary>
          public static string Invoice
          {
            get { return "PIINV"; }
          }
          /// <summary>
          /// Field name. Bank of an invoice payment. PIBANK
          /// </summary>
          public static string Bank
          {
            get { return "PIBANK"; }
          }
          /// <summary>
          /// Field name. Check of an invoice payment. PICHECK
          /// </summary>
          public static string Check
          {
            get { return "PICHECK"; }
          }
          /// <summary>
          /// Field name. Description of an invoice payment. PIDESC
          /// </summary>
          public static string Description
          {
            get { return "PIDESC"; }
          }
          /// <summary>
          /// Field name. Amount paid of an invoice payment. PIAMTPD
          /// </summary>
          public static string AmountPaid
          {
            get { return "PIAMTPD"; }
          }
          /// <summary>
          /// Field name. Tax paid of an invoice payment. PITAXPD
          /// </summary>
          public static string TaxPaid
          {
            get { return "PITAXPD"; }
          }
          /// <summary>
          /// Field name. Discount taken of an invoice payment. PIDSCT
          /// </summary>
          public static string DiscountTaken
          {
            get { return "PIDSCT"; }
          }
          /// <summary>
          /// Field name. Discount Lost of an invoice payment. PIDSCL
          /// </summary>
          public static string DiscountLoast
          {
            // The property name is spelled DiscountLoast. References have to match that spelling.
            get { return "PIDSCL"; }
          }

          /// <summary>
          /// Field name. Retainage Held of an invoice payment. PIRETH
          /// </summary>
          public static string RetainageHeld
          {
            get { return "PIRETH"; }
          }
          /// <summary>
          /// Field name. Retainage Paid of an invoice payment. PIRETPD
          /// </summary>
          public static string RetainagePaid
          {
            get { return "PIRETPD"; }
          }
          /// <summary>
          /// Field name. Workerscomp applied of an invoice payment. PIMDEDA
          /// </summary>
          public static string WorkersCompApplied
          {
            get { return "PIMDEDA"; }
          }
          /// <summary>
          /// Field name. Misc Deduction2 Deducted of an invoice payment. PIPPSD
          /// </summary>
          public static string MiscDeduction2Deducted
          {
            get { return "PIPPSD"; }
          }
          /// <summary>
          /// Field name. Paid from OpenInvoice flag of an invoice payment. PIPDOPN
          /// </summary>
          public static string PaidFromOpenInvoice
          {
            get { return "PIPDOPN"; }
          }
          /// <summary>
          /// Field name. Journal number of an invoice payment. PIPJRN
          /// </summary>
          public static string Journal
          {
            get { return "PIPJRN"; }
          }
          /// <summary>
          /// Field name. Payment memo of an invoice payment. PIMEMO
          /// </summary>
          public static string PaymentMemo
          {
            get { return "PIMEMO"; }
          }
        }
      }

      /// <summary>
      /// Tables used by [PayableInvoices]. Contains a CheckTable class.
      /// </summary>
      public sealed class CheckTable
      {
        private CheckTable()
        {
        }
        /// <summary>
        /// Table name. PayableInvoiceCheck
        /// </summary>
        public static string Name
        {
          // The check table has no invoice column. Checks are reached from payments through the
          // bank and check number.
          get { return "PayableInvoiceCheck"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableInvoiceCheck ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Bank of a check. CBANK
          /// </summary>
          public static string Bank
          {
            get { return "CBANK"; }
          }
          /// <summary>
          /// Field name. Check number of a check. CHECK
          /// </summary>
          public static string Check
          {
            get { return "CHECK"; }
          }
          /// <summary>
          /// Field name. Check date of a check. CDATE
          /// </summary>
          public static string CheckDate
          {
            get { return "CDATE"; }
          }
          /// <summary>
          /// Field name. Amount of a check. CAMT
          /// </summary>
          public static string Amount
          {
            get { return "CAMT"; }
          }
          /// <summary>
          /// Field name. Vendor of a check. CVENDOR
          /// </summary>
          public static string Vendor
          {
            get { return "CVENDOR"; }
          }
          /// <summary>
          /// Field name. Check type of a check. CTYPE
          /// </summary>
          public static string CheckType
          {
            get { return "CTYPE"; }
          }
          /// <summary>
          /// Field name. Associated check of a check. CASSOC
          /// </summary>
          public static string AssociatedCheck
          {
            get { return "CASSOC"; }
          }
          /// <summary>
          /// Field name. Summary payee name of a check. CSNAME
          /// </summary>
          public static string SummaryPayeeName
          {
            get { return "CSNAME"; }
          }
          /// <summary>
          /// Field name. Summary payee address1 of a check. CSADR1
          /// </summary>
          public static string SummaryPayeeAddress1
          {
            get { return "CSADR1"; }
          }
          /// <summary>
          /// Field name. Summary payee address 2 of a check. CSADR2
          /// </summary>
          public static string SummaryPayeeAddress2
          {
            get { return "CSADR2"; }
          }
          /// <summary>
          /// Field name. Summary payee city of a check. CSCITY
          /// </summary>
          public static string SummaryPayeeCity
          {
            get { return "CSCITY"; }
          }
          /// <summary>
          /// Field name. Summary payee state of a check. CSST
          /// </summary>
          public static string SummaryPayeeState
          {
            get { return "CSST"; }
          }
          /// <summary>
          /// Field name. Summary payee zip of a check. CSZIP
          /// </summary>
          public static string SummaryPayeeZip
          {
            get { return "CSZIP"; }
          }
          /// <summary>
          /// Field name. Joint payee of a check. CJNAME
          /// </summary>
          public static string JointPayee
          {
            get { return "CJNAME"; }
          }
          /// <summary>
          /// Field name. Application of origin of a check. CAPPL
          /// </summary>
          public static string ApplicationOfOrigin
          {
            get { return "CAPPL"; }
          }
          /// <summary>
          /// Field name. Batch of a check. CBATCH
          /// </summary>
          public static string Batch
          {
            get { return "CBATCH"; }
          }
          /// <summary>
          /// Field name. Batch source of a check. CSRC
          /// </summary>
          public static string BatchSource
          {
            get { return "CSRC"; }
          }
          /// <summary>
          /// Field name. DPLocation of a check. CDPLOC
          /// </summary>
          public static string DPLocation
          {
            get { return "CDPLOC"; }
          }
          /// <summary>
          /// Field name. DP Map ID of a check. CDPMAP
          /// </summary>
          public static string DPMapID
          {
            get { return "CDPMAP"; }
          }
          /// <summary>
          /// Field name. Run number of a check. CRUN
          /// </summary>
          public static string Run
          {
            get { return "CRUN"; }
          }
          /// <summary>
          /// Field name. Sequence number of a check. CSEQ
          /// </summary>
          public static string Sequence
          {
            get { return "CSEQ"; }
          }
        }
      }
    }
    #endregion
    #region PayableVendors class
    /// <summary>
    /// Entity [Tables] declaration class for view at [PayableVendors].
    /// </summary>
    public sealed class PayableVendors
    {
      private PayableVendors()
      {
      }

      /// <summary>
      /// Entity name: PayableVendors.
      /// </summary>
      public static string Name
      {
        get { return "PayableVendors"; }
      }
      /// <summary>
      /// Special operation declaration class for [PayableVendors] view.
      /// </summary>
      public sealed class EntityOperations
      {
        private EntityOperations()
        {
        }

        /// <summary>
        /// Operation name. AllVendors 
        /// </summary>
        public static string AllVendors
        {
          get { return "AllVendors"; }
        }
        /// <summary>
        /// VendorsByType. 
        /// </summary>
        public sealed class VendorsByType
        {
          private VendorsByType()
          {
          }
          /// <summary>
          /// Operation name. VendorsByType 
          /// </summary>
          public static string Name
          {
            get { return "VendorsByType"; }
          }

          /// <summary>
          /// Special operation declaration class for [PayableVendors] view.
          /// </summary>
          public sealed class InputParams
          {
            private InputParams()
            {
            }

            /// <summary>
            /// Field name. VendorType 
            /// </summary>
            public static string VendorType
            {
              // The vendor operation parameters are lower camel case with the @ prefix, unlike the
              // upper-case invoice parameters.
              get { return "@vendorType"; }
            }
          }
        }
        /// <summary>
        /// VendorByID. 
        /// </summary>
        public sealed class VendorByID
        {
          private VendorByID()
          {
          }
          /// <summary>
          /// Operation name. VendorByID 
          /// </summary>
          public static string Name
          {
            get { return "VendorByID"; }
          }
          /// <summary>
          /// Special operation declaration class for [PayableVendors] view.
          /// </summary>
          public sealed class InputParams
          {
            private InputParams()
            {
            }

            /// <summary>
            /// Field name. VendorID 
            /// </summary>
            public static string VendorID
            {
              get { return "@vendorID"; }
            }
          }

        }        
      }
      /// <summary>
      /// Tables used by [PayableVendors]. Contains a VendorTable class.
      /// </summary>
      public sealed class VendorTable
      {
        private VendorTable()
        {
        }
        /// <summary>
        /// Table name. PayableVendors
        /// </summary>
        public static string Name
        {
          get { return "PayableVendors"; }
        }
        /// <summary>
        /// Fields declaration class for [ PayableVendors ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Vendor ID of a PayableVendors. VENDOR
          /// </summary>
          public static string VendorID
          {
            get { return "VENDOR"; }
          }
          /// <summary>
          /// Field name. Name of a PayableVendors. VNAME
          /// </summary>
          public static string Name
          {
            get { return "VNAME"; }
          }
          /// <summary>
          /// Field name. Address1 of a PayableVendors. VADDR1
          /// </summary>
          public static string Address1
          {
            get { return "VADDR1"; }
          }
          /// <summary>
          /// Field name. Address2 of a PayableVendors. VADDR2
          /// </summary>
          public static string Address2
          {
            get { return "VADDR2"; }
          }
          /// <summary>
          /// Field name. City of a PayableVendors. VCITY
          /// </summary>
          public static string City
          {
            get { return "VCITY"; }
          }
          /// <summary>
          /// Field name. State of a PayableVendors. VSTATE
          /// </summary>
          public static string State
          {
            get { return "VSTATE"; }
          }
          /// <summary>
          /// Field name. Zip of a PayableVendors. VZIP
          /// </summary>
          public static string Zip
          {
            get { return "VZIP"; }
          }
          /// <summary>
          /// Field name. Phone of a PayableVendors. VPHONE
          /// </summary>
          public static string Phone
          {
            get { return "VPHONE"; }
          }
          /// <summary>
          /// Field name. FAX of a PayableVendors. VFAX
          /// </summary>
          public static string Fax
          {
            get { return "VFAX"; }
          }
          /// <summary>
          /// Field name. contact name of a PayableVendors. VCNAME1
          /// </summary>
          public static string Contact1Name
          {
            get { return "VCNAME1"; }
          }
          /// <summary>
          /// Field name. contact phone of a PayableVendors. VCTELE1
          /// </summary>
          public static string Contact1Telephone
          {
            get { return "VCTELE1"; }
          }
          /// <summary>
          /// Field name. contact extention of a PayableVendors. VCEXT1
          /// </summary>
          public static string Contact1Extenstion
          {
            get { return "VCEXT1"; }
          }
          /// <summary>
          /// Field name. Vendor type of a PayableVendors. VTYPE
          /// </summary>
          public static string VendorType
          {
            get { return "VTYPE"; }
          }
          /// <summary>
          /// Field name. Vendor customer number of a PayableVendors. VCUST
          /// </summary>
          public static string CustomerNumber
          {
            get { return "VCUST"; }
          }
          /// <summary>
          /// Field name. Discount percentage of a PayableVendors. VDSCPCT
          /// </summary>
          public static string DiscountPercent
          {
            get { return "VDSCPCT"; }
          }
          /// <summary>
          /// Field name. Discount days of a PayableVendors. VDSCDAY
          /// </summary>
          public static string DiscountDays
          {
            get { return "VDSCDAY"; }
          }
          /// <summary>
          /// Field name. Payment days of a PayableVendors. VPMTDAY
          /// </summary>
          public static string PaymentDays
          {
            get { return "VPMTDAY"; }
          }
          /// <summary>
          /// Field name. Payment days type of a PayableVendors. VDAYTYP
          /// </summary>
          public static string PaymentDaysType
          {
            get { return "VDAYTYP"; }
          }
          /// <summary>
          /// Field name. GL Expense Account of a PayableVendors. VGLEXP
          /// </summary>
          public static string ExpenseAccount
          {
            get { return "VGLEXP"; }
          }
          /// <summary>
          /// Field name. Tax Group of a PayableVendors. VTAXGRP
          /// </summary>
          public static string VendorTaxGroup
          {
            get { return "VTAXGRP"; }
          }
          /// <summary>
          /// Field name. Recipient ID of a PayableVendors. VFEDID
          /// </summary>
          public static string RecipientID
          {
            get { return "VFEDID"; }
          }
          /// <summary>
          /// Field name. Receives form1099 of a PayableVendors. VFM1099
          /// </summary>
          public static string ReceivesForm1099
          {
            get { return "VFM1099"; }
          }
          /// <summary>
          /// Field name. Amount currently reported on 1099 of a PayableVendors. VTY1099
          /// </summary>
          public static string AmtPaidThisYear1099
          {
            get { return "VTY1099"; }
          }
          /// <summary>
          /// Field name. YTD Amount of a PayableVendors. VYTDAMT
          /// </summary>
          public static string YTDAmount
          {
            get { return "VYTDAMT"; }
          }
          /// <summary>
          /// Field name. YTD Paid of a PayableVendors. VYTDPD
          /// </summary>
          public static string YTDPaid
          {
            get { return "VYTDPD"; }
          }
          /// <summary>
          /// Field name. Australian Business Number of a PayableVendors. VABN
          /// </summary>
          public static string AustralianBusNumber
          {
            get { return "VABN"; }
          }
          /// <summary>
          /// Field name. Australian Business Compnay ID of a PayableVendors. VCOMPID
          /// </summary>
          public static string ABCompanyID
          {
            get { return "VCOMPID"; }
          }
        }

        /// <summary>
        /// Constants declaration class for [VendorTable] table.
        /// </summary>
        public sealed class Constants
        {
          /// <summary>
          /// The vendor type values come from the properties, not from the digit in each name.
          /// VendorType4 returns 5, and VendorTypeSummary returns 4.
          /// </summary>
          private Constants()
          {
          }
          /// <summary>
          /// Constant used for the variant of the vendor type, "1". Set to "1".
          /// </summary>
          public static int VendorType1
          {
            get { return 1; }
          }
          /// <summary>
          /// Constant used for the variant of the vendor type, "2". Set to "2".
          /// </summary>
          public static int VendorType2
          {
            get { return 2; }
          }
          /// <summary>
          /// Constant used for the variant of the vendor type, "3". Set to "3".
          /// </summary>
          public static int VendorType3
          {
            get { return 3; }
          }          
          /// <summary>
          /// Constant used for the variant of the vendor type, "5". Set to "5".
          /// </summary>
          public static int VendorType4
          {
            // This property returns 5, not 4. Code that compares vendor types has to use the
            // property rather than a literal taken from its name.
            get { return 5; }
          }
          /// <summary>
          /// Constant used for the variant of the vendor type, "Summary". Set to "4".
          /// </summary>
          public static int VendorTypeSummary
          {
            // The summary vendor type holds 4, the number a reader would expect VendorType4 to
            // hold.
            get { return 4; }
          }
          
        }
      }
    }
    #endregion
    #region GeneralLedger class

    /// <summary>
    /// Entity [ GeneralLedger ] declaration class.
    /// </summary>
    /// <remarks>
    /// This class contains several other Entity declarations classes:
    /// The GLAccount class and a class called GLPrefix. Further into 
    /// this class contains classes for each representing the GL prefix
    /// A, B, and C (for when we have to handle these individual prefix 
    /// codes)
    /// </remarks>
    public sealed class GeneralLedger
    {
      private GeneralLedger()
      {
      }
      /// <summary>
      /// Entity [GLAccount] declaration class for General Ledger concepts.
      /// </summary>
      public sealed class GLAccount
      {
        private GLAccount()
        {
        }
        /// <summary>
        /// Entity name. GLAccount
        /// </summary>
        public static string Name
        {
          get { return "GLAccount"; }
        }
      }
      /// <summary>
      /// Entity [GLBaseAccount] declaration class for General Ledger Base Account concepts.
      /// </summary>
      public sealed class GLBaseAccount
      {
        private GLBaseAccount()
        {
        }
        /// <summary>
        /// Entity name. GLBaseAccount
        /// </summary>
        public static string Name
        {
          get { return "GLBaseAccount"; }
        }

      }
      /// <summary>
      /// Entity [GLControls] declaration class for General Ledger Master controls.
      /// </summary>
      public sealed class GLControls
      {
        private GLControls()
        {
        }
        /// <summary>
        /// Entity name. GLControls
        /// </summary>
        public static string Name
        {
          get { return "GLControls"; }
        }

        /// <summary>
        /// Entity Operations declaration class for [GLControls] file.
        /// </summary>
        public sealed class EntityOperations
        {
          private EntityOperations()
          {
          }
          /// <summary>
          /// Operation name. GLCoreControls  Raw SQL Operation
          /// </summary>
          public static string GLCoreControls
          {
            get { return "GLCoreControls"; }
          }
        }

        /// <summary>
        /// Fields declaration class for [GLControls] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Fiscal entity level used by GL
          /// </summary>
          public static string FiscalEntityLevel
          {
            get { return "FISCENT"; }
          }
        }
        /// <summary>
        /// Constants declaration class for [GLControls] table.
        /// </summary>
        public sealed class Constants
        {
          /// <summary>
          /// The fiscal entity values are the ones compared against the FISCENT field. Only 1 and 2
          /// are defined here.
          /// </summary>
          private Constants()
          {
          }

          /// <summary>
          /// Constant used for the variant of the Fiscal Entity Code (under a new and unhardended regime . "1". Set to "1".
          /// </summary>
          public static int CompanyLevel
          {
            get { return 1; }
          }
          /// <summary>
          /// Constant used for the variant of the Fiscal Entity Code (under a regime that is hardended to prefix level). "2". Set to "2".
          /// </summary>
          public static int PrefixLevel
          {
            get { return 2; }
          }
        }
      }
      /// <summary>
      /// Entity [GLPrefix] declaration class for General Ledger concepts.
      /// </summary>
      /// <remarks>
      /// Further into this class contains classes for each representing the GL prefix
      /// A, B, and C (for when we have to handle these individual prefix 
      /// codes)
      /// </remarks>
      public sealed class GLPrefix
      {
        private GLPrefix()
        {
        }
        /// <summary>
        /// Entity name. GLPrefix
        /// </summary>
        public static string Name
        {
          get { return "GLPrefix"; }
        }
        /// <summary>
        /// Entity Operations declaration class for [GLPrefix] entity. Within this entity there are
        /// operations declared (4 in this case).
        /// </summary>
        public sealed class EntityOperations
        {
          private EntityOperations()
          {
          }
          /// <summary>
          /// Operation declaration class for [GLPrefix] entity. Within this entity there are
          /// operation for getting the [GLPrefixSectionCount]. NOTE: This operation is a SQL Raw operation.
          /// </summary>
          public sealed class GLPrefixSectionCount
          {
            private GLPrefixSectionCount()
            {
            }
            /// <summary>
            /// Operation name.  GLPrefixSectionCount  SQL Raw Operation
            /// </summary>
            public static string Name
            {
              // The operation name matches its class name, and the class only groups this name.
              get { return "GLPrefixSectionCount"; }
            }

          }
          /// <summary>
          /// Operation declaration class for [GLPrefix] entity. Within this entity there are
          /// operation for getting Prefixes in [PrefixATable]. NOTE: This operation is a SQL Raw operation.
          /// </summary>
          public sealed class PrefixAByID
          {
            private PrefixAByID()
            {
            }
            /// <summary>
            /// Operation name. PrefixAByID 
            /// </summary>
            public static string Name
            {
              get { return "PrefixAByID"; }
            }

            /// <summary>
            /// Special operation declaration class for [PrefixA] view.
            /// </summary>
            public sealed class InputParams
            {
              private InputParams()
              {
              }
              /// <summary>
              /// Operation Parameter name. ParamPrefix
              /// </summary>
              public static string PrefixAID
              {
                // Each prefix lookup has its own parameter name: @prefixAID, @prefixBID or
                // @prefixCID. Passing one prefix's parameter to another prefix's operation will
                // not bind.
                get { return "@prefixAID"; }
              }
            }
          }
          /// <summary>
          /// Operation declaration class for [GLPrefix] entity. Within this entity there are
          /// operation for getting Prefixes in [PrefixBTable]. NOTE: This operation is a SQL Raw operation.
          /// </summary>
          public sealed class PrefixBByID
          {
            private PrefixBByID()
            {
            }
            /// <summary>
            /// Operation name. PrefixBByID 
            /// </summary>
            public static string Name
            {
              get { return "PrefixBByID"; }
            }

            /// <summary>
            /// Special operation declaration class for [PrefixB] view.
            /// </summary>
            public sealed class InputParams
            {
              private InputParams()
              {
              }
              /// <summary>
              /// Operation Parameter name. ParamPrefix 
              /// </summary>
              public static string PrefixBID
              {
                get { return "@prefixBID"; }
              }
            }
          }
          /// <summary>
          /// Operation declaration class for [GLPrefix] entity. Within this entity there are
          /// operation for getting Prefixes in [PrefixCTable]. NOTE: This operation is a SQL Raw operation.
          /// </summary>
          public sealed class PrefixCByID
          {
            private PrefixCByID()
            {
            }
            /// <summary>
            /// Operation name. PrefixCByID 
            /// </summary>
            public static string Name
            {
              get { return "PrefixCByID"; }
            }

            /// <summary>
            /// Special operation declaration class for [PrefixC] view.
            /// </summary>
            public sealed class InputParams
            {
              private InputParams()
              {
              }
              /// <summary>
              /// Operation Parameter name. ParamPrefix
              /// </summary>
              public static string PrefixCID
              {
                get { return "@prefixCID"; }
              }
            }
          }
        }
        /// <summary>
        /// Tables used by [GLPrefix]. Contains a PrefixATable class.
        /// </summary>
        public sealed class PrefixATable
        {
          private PrefixATable()
          {
          }
          /// <summary>
          /// Table name. [PrefixATable]
          /// </summary>
          public static string Name
          {
            get { return "PrefixATable"; }
          }
          /// <summary>
          /// Fields declaration class for [PrefixATable] table.
          /// </summary>
          public sealed class Fields
          {
            private Fields()
            {
            }
            /// <summary>
            /// Field name. Fiscal Entity Level field for PrefixA.
            /// </summary>
            public static string FiscalEntityLevel
            {
              get { return "PAFISC"; }
            }
            /// <summary>
            /// Field name. Balance Sheet level field for PrefixA.
            /// </summary>
            public static string BalanceSheetLevel
            {
              get { return "PABLLVL"; }
            }
          }
        }
        /// <summary>
        /// Tables used by [GLPrefix]. Contains a PrefixBTable class.
        /// </summary>
        public sealed class PrefixBTable
        {
          private PrefixBTable()
          {
          }
          /// <summary>
          /// Table name. PrefixBTable
          /// </summary>
          public static string Name
          {
            get { return "PrefixBTable"; }
          }
          /// <summary>
          /// Fields declaration class for [PrefixBTable] table.
          /// </summary>
          public sealed class Fields
          {
            private Fields()
            {
            }
            /// <summary>
            /// Field name. balance sheet level field for PrefixB.
            /// </summary>
            public static string BalanceSheetLevel
            {
              get { return "PBBLLVL"; }
            }
          }
        }
        /// <summary>
        /// Tables used by [GLPrefix]. Contains a PrefixCTable class.
        /// </summary>
        public sealed class PrefixCTable
        {
          private PrefixCTable()
          {
          }
          /// <summary>
          /// Table name. PrefixCTable
          /// </summary>
          public static string Name
          {
            get { return "PrefixCTable"; }
          }
          /// <summary>
          /// Fields declaration class for [PrefixCTable] table.
          /// </summary>
          public sealed class Fields
          {
            private Fields()
            {
            }
            /// <summary>
            /// Field name. balance sheet level field for PrefixC.
            /// </summary>
            public static string BalanceSheetLevel
            {
              get { return "PCBLLVL"; }
            }
          }
        }
        /// <summary>
        /// Constants declaration class for [GLPrefix] table.
        /// </summary>
        public sealed class Constants
        {
          /// <summary>
          /// These prefix levels reuse the numbers 1 to 3, which are also the PrefixA, PrefixB and
          /// PrefixC part codes in AccountConstants. They are still separate sets of constants.
          /// </summary>
          private Constants()
          {
          }
          /// <summary>
          /// Constant used for the variant of the Prefix Type field in PrefixATable. "1". Set to "1".
          /// </summary>
          public static int PrefixALevelA
          {
            get
            {
              return 1;
            }
          }
          /// <summary>
          /// Constant used for the variant of the Prefix Type field in PrefixATable. "2". Set to "2".
          /// </summary>
          public static int PrefixALevelB
          {
            get
            {
              return 2;
            }
          }
          /// <summary>
          /// Constant used for the variant of the Prefix Type field in PrefixATable. "3". Set to "3".
          /// </summary>
          public static int PrefixALevelC
          {
            get
            {
              return 3;
            }
          }
        }
      }

      /// <summary>
      /// Tables used by [GeneralLedger]. Contains a AccountTable class.
      /// </summary>
      public sealed class AccountTable
      {
        private AccountTable()
        {
        }
        /// <summary>
        /// Raw Table name. GLM_MASTER_ACCOUNT
        /// </summary>
        public static string RawTableName
        {
          // This is a raw table name, unlike the entity names elsewhere, so it is meant for use
          // directly in SQL text.
          get { return "GLM_MASTER_ACCOUNT"; }
        }
        /// <summary>
        /// Fields declaration class for [AccountMaster] table or view.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Account ID
          /// </summary>
          public static string Account
          {
            get { return "AACCT"; }
          }
        }
        /// <summary>
        /// Constants declaration class for [AccountTable] table.
        /// </summary>
        /// <remarks>
        /// This class is used for GetRowValueByKeyEx() method to returns an sub value in a full account ID
        /// </remarks>
        public sealed class AccountConstants
        {
          /// <summary>
          /// The part codes run from 0 to 11. Entire is 0, the single parts are 1 to 5, and the
          /// combined parts are 6 to 11.
          /// </summary>
          private AccountConstants()
          {
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get a full account ID  
          /// </summary>
          public static int FieldCode
          {
            // FieldCode returns 9, the same value as PrefixAB below. Equal values do not make the
            // two properties interchangeable.
            get { return 9; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get a full account ID: 0  
          /// </summary>
          public static int Entire
          {
            get { return 0; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix A part of an account: 1 
          /// </summary>
          public static int PrefixA
          {
            get { return 1; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix B part of an account: 2 
          /// </summary>
          public static int PrefixB
          {
            get { return 2; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix C part of an account: 3 
          /// </summary>
          public static int PrefixC
          {
            get { return 3; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the base part of an account: 4 
          /// </summary>
          public static int Base
          {
            get { return 4; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the suffix part of an account: 5 
          /// </summary>
          public static int Suffix
          {
            get { return 5; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the full prefix part of an account: 6 
          /// </summary>
          public static int FullPrefix
          {
            get { return 6; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the base and suffix part of an account: 7 
          /// </summary>
          public static int BaseSuffix
          {
            get { return 7; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the entire base part of an account: 8 
          /// </summary>
          public static int EntireBase
          {
            get { return 8; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix AB part of an account: 9 
          /// </summary>
          public static int PrefixAB
          {
            // The combined prefix codes do not follow the A, B and C order of the single ones. AB
            // is 9, ABC is 10 and BC is 11.
            get { return 9; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix ABC part of an account: 10 
          /// </summary>
          public static int PrefixABC
          {
            get { return 10; }
          }
          /// <summary>
          /// Constant used in GetRowValueByKeyEx(). To get the prefix BC part of an account: 11 
          /// </summary>
          public static int PrefixBC
          {
            get { return 11; }
          }
        }
      }
    }
    #endregion

    #region TaxGroups class
    /// <summary>
    /// Entity [Tables] declaration class for view at [TaxGroups].
    /// </summary>
    public sealed class TaxGroups
    {
      private TaxGroups()
      {
      }

      /// <summary>
      /// Entity name: TaxGroups.
      /// </summary>
      public static string Name
      {
        // The entity name and the table name below are the same string but are kept as separate
        // properties.
        get { return "TaxGroups"; }
      }
      /// <summary>
      /// Special operation declaration class for [TaxGroups] view.
      /// </summary>
      public sealed class EntityOperations
      {
        private EntityOperations()
        {
        }

        /// <summary>
        /// Operation name. AllTaxGroups 
        /// </summary>
        public static string AllTaxGroups
        {
          get { return "AllTaxGroups"; }
        }
        /// <summary>
        /// TaxGroupsByID. 
        /// </summary>
        public sealed class TaxGroupsByID
        {
          private TaxGroupsByID()
          {
          }
          /// <summary>
          /// Operation name. TaxGroupsByID 
          /// </summary>
          public static string Name
          {
            get { return "TaxGroupsByID"; }
          }

          /// <summary>
          /// Special operation declaration class for [TaxGroupsByID] view.
          /// </summary>
          public sealed class InputParams
          {
            private InputParams()
            {
            }

            /// <summary>
            /// Field name. TaxGroupID. 
            /// </summary>
            public static string TaxGroupID
            {
              get { return "@taxGroupID"; }
            }
          }
        }
      }
      /// <summary>
      /// Tables used by [TaxGroups]. Contains a TaxGroupTable class.
      /// </summary>
      public sealed class TaxGroupTable
      {
        private TaxGroupTable()
        {
        }
        /// <summary>
        /// Table name. TaxGroups
        /// </summary>
        public static string Name
        {
          get { return "TaxGroups"; }
        }
        /// <summary>
        /// Fields declaration class for [ TaxGroups ] table.
        /// </summary>
        public sealed class Fields
        {
          private Fields()
          {
          }
          /// <summary>
          /// Field name. Tax Group ID of a TaxGroups. GROUP
          /// </summary>
          public static string TaxGroup
          {
            // The field name GROUP is also a common SQL keyword. Raw SQL that uses it may need the
            // name quoted.
            get { return "GROUP"; }
          }
          /// <summary>
          /// Field name. Description of a TaxGroups. GDESC
          /// </summary>
          public static string Description
          {
            get { return "GDESC"; }
          }
          /// <summary>
          /// Field name. Total group percentage of a TaxGroups. GRATE
          /// </summary>
          public static string TotalGroupPercent
          {
            get { return "GRATE"; }
          }
        }
      }
    }
    #endregion
  }
}
