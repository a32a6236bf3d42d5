/*
 * Supplies the service name, command names, dataset name and table names as strings, plus three
 * integer customer status codes. Most command groups come as a Get and Update pair of names.
 * Constants written with nameof take the member's own name as their value, so renaming such a
 * member also changes its string.
 */
namespace Sage.ELNETIA.AccountsReceivable.Public {
    /// <summary>
    /// Service Commands, Tables, Fields
    /// </summary>
    public sealed class ARServiceConstants {
        public const string ARServiceName = "AR_Entity_Commands";

        // AR Settings:
        public const string ARSettings_GetCommand = "GetARSettings";
        public const string ARSettings_UpdateCommand = "UpdateARSettings";

        // AR GL Accounts:
        public const string ARGLAccounts_GetCommand = "GetARGLAccounts";
        public const string ARGLAccounts_UpdateCommand = "UpdateARGLAccounts";

        // AR Accounting Pperiods:
        public const string ARAccountingPeriods_GetCommand = "GetARAccountingPeriods";
        public const string ARAccountingPeriods_UpdateCommand = "UpdateARAccountingPeriods";

        // AR Intercompany Accounts
        public const string ARIntercompanyAccounts_GetCommand = "GetARIntercompanyAccounts";
        public const string ARIntercompanyAccounts_UpdateCommand = "UpdateARIntercompanyAccounts";

        // AR Customers
        public const string ARCustomersCountForCustomerId       = "ARCustomersCountForCustomerId";   
        public const string ARCustomers_GetCommand              = "GetARCustomers";
        public const string ARAllCustomers_GetCommand           = "GetARAllCustomers";
        public const string ARAllCustomers_UpdateCommand        = "UpdateARAllCustomers";

        // AR Settings
        public const string ARSettingsUsingTax_GetCommand = "GetARSettingsUsingTax";

        //default G/L accounts from configuration setup
        public const string PrefillARGLAccountsFromConfiguration = "PrefillARGLAccountsFromConfiguration";
        public const string ARInvoiceOutstandingBalance_GetCommand ="GetARInvoiceOutstandingBalance";
        public const string ARInvoiceExists_GetCommand = "GetARInvoiceExists";

        //Create entity
        public const string CreateARM = nameof(CreateARM);
        public const string CreateARS = nameof(CreateARS);
        public const string CreateARV = nameof(CreateARV);

        // DataSet and Tables names:
        public const string DataSetName = "ARData";

        public const string ARSettings_TableName = "ARSettings";
        public const string ARGLAccounts_TableName = "ARGLAccounts";
        public const string ARAccountingPeriods_TableName = "ARAccountingPeriods";
        public const string ARIntercompanyAccounts_TableName = "ARIntercompanyAccounts";
        public const string ARCustomers_TableName = "ARCustomers";
        /// <summary>
        /// Same text as the GetARSettingsUsingTax command minus its Get prefix, and it lacks the
        /// _TableName suffix used above.
        /// </summary>
        public const string ARSettingsUsingTax = "ARSettingsUsingTax";
        /// <summary>
        /// Evaluates to "ARInvoiceOutstandingBalance", which differs from the command string that
        /// carries a Get prefix.
        /// </summary>
        public const string ARInvoiceOutstandingBalance = nameof(ARInvoiceOutstandingBalance);
        public const string ARInvoiceCount = nameof(ARInvoiceCount);

        //ARCustomerStatus
        public const int ARCustomerStatus_Active	= 1;
        public const int ARCustomerStatus_OnHold	= 2;
        public const int ARCustomerStatus_Inactive	= 3;
        /// <summary>
        /// Private constructor; the class is never instantiated.
        /// </summary>
        private ARServiceConstants() { }
    }
}
