using Sage.ELNETIA.AccountsPayable.Public;

namespace Sage.ELNETIA.AccountsPayable.Public
{
    /// <summary>
    /// This class contains Service Constants for Accounts Payable module.
    /// </summary>
    public sealed class APServiceConstants
    {
        #region Constants

        #region APServices - Service Constant
        /// <summary>
        /// Service Name Constant.
        /// </summary>
        public const string APServiceName = "AP_Entity_Commands";
        #endregion

        #region AP Tax Usage Constants
        /// <summary>
        /// Command constant to retrieve the Tax Usage value to AP.
        /// </summary>
        public const string APTaxUsage_ScalarCommand = "GetScalarAPTaxUsage";
        #endregion

        #region Get Data Commands
        /// <summary>
        /// APControls Get Command.
        /// </summary>
        public const string APControls_GetCommand = "GetAPControls";

        /// <summary>
        /// APGLAccounts Get Command.
        /// </summary>
        public const string APGLAccounts_GetCommand = "GetAPGLAccounts";

        /// <summary>
        /// APAccountingPeriods Get Command.
        /// </summary>
        public const string APAccountingPeriods_GetCommand = "GetAPAccountingPeriods";

        /// <summary>
        /// APIntercompanyAccounts Get Command.
        /// </summary>
        public const string APIntercompanyAccounts_GetCommand = "GetAPIntercompanyAccounts";

        /// <summary>
        /// APVendors Get Command.
        /// </summary>
        public const string APVendors_GetCommand = "GetAPVendors";

        /// <summary>
        /// Non Summary APVendors Get Command.
        /// </summary>
        public const string APNonSummaryVendors_GetCommand = "GetNonSummaryVendors";

        /// <summary>
        /// APUpdateVendorTotalsForSimplePage Command.
        /// </summary>
        public const string APUpdateVendorTotalsForSimplePage = "APUpdateVendorTotalsForSimplePage";

        /// <summary>
        /// APVendorsCountForVendorId Command.
        /// </summary>
        public const string APVendorsCountForVendorId = "APVendorsCountForVendorId";        
        #endregion

        #region Update Data Commands
        /// <summary>
        /// APControls Update Command.
        /// </summary>
        public const string APControls_UpdateCommand = "UpdateAPControls";

        /// <summary>
        /// APGLAccounts Update Command.
        /// </summary>
        public const string APGLAccounts_UpdateCommand = "UpdateAPGLAccounts";

        /// <summary>
        /// APAccountingPeriods Update Command.
        /// </summary>
        public const string APAccountingPeriods_UpdateCommand = "UpdateAPAccountingPeriods";
        
        /// <summary>
        /// APIntercompanyAccounts Update Command.
        /// </summary>
        public const string APIntercompanyAccounts_UpdateCommand = "UpdateAPIntercompanyAccounts";

        /// <summary>
        /// APVendors Update Command.
        /// </summary>
        public const string APVendors_UpdateCommand = "UpdateAPVendors";

        /// <summary>
        /// APVendorLock Command.
        /// </summary>
        public const string APVendor_LockVendorCommand = "LockVendor";

        /// <summary>
        /// APVendorUnlock Command.
        /// </summary>
        public const string APVendor_UnlockVendorCommand = "UnlockVendor";        
        #endregion

        #region CreateAPMCommand Constants
        /// <summary>
        /// Create AP M Command.
        /// </summary>
        public const string CreateAPM = "CreateAPM";
        #endregion

        #region CreateAPLCommand Constants
        /// <summary>
        /// Create AP L Command.
        /// </summary>
        public const string CreateAPL = "CreateAPL";
        #endregion

        #region ApplyAPMOverridesIfJCInstalled Constants
        /// <summary>
        /// Apply APM Overrides If JC Installed Command.
        /// </summary>
        public const string ApplyAPMOverridesIfJCInstalled = "ApplyAPMOverridesIfJCInstalled";
        #endregion

        #region ApplyAPMOverridesIfPMInstalled Constants
        /// <summary>
        /// Apply APM Overrides If PM Installed Command.
        /// </summary>        
        public const string ApplyAPMOverridesIfPMInstalled = "ApplyAPMOverridesIfPMInstalled";
        #endregion

        #region ApplyAPMOverridesIfEQInstalled Constants
        /// <summary>
        /// Apply APM Overrides If EQ Installed Command.
        /// </summary>
        public const string ApplyAPMOverridesIfEQInstalled = "ApplyAPMOverridesIfEQInstalled";
        #endregion

        #region PrefillAPGLAccountsFromConfiguration Constants
        /// <summary>
        /// Prefill AP GL Accounts From Configuration Command.
        /// </summary>        
        public const string PrefillAPGLAccountsFromConfiguration = "PrefillAPGLAccountsFromConfiguration";
        #endregion

        #region Data Set Table Name Constants
        /// <summary>
        /// DataSetName Constant.
        /// </summary>
        public const string DataSetName = "APData";

        /// <summary>
        /// APControls Table Name Constant.
        /// </summary>
        public const string APControls_TableName = "APControls";
        
        /// <summary>
        /// APGLAccounts Table Name Constant.
        /// </summary>
        public const string APGLAccounts_TableName = "APGLAccounts";

        /// <summary>
        /// APAccountingPeriods Table Name Constant.
        /// </summary>
        public const string APAccountingPeriods_TableName = "APAccountingPeriods";

        /// <summary>
        /// APIntercompanyAccounts Table Name Constant.
        /// </summary>
        public const string APIntercompanyAccounts_TableName = "APIntercompanyAccounts";

        /// <summary>
        /// APVendors Table Name Constant.
        /// </summary>
        public const string APVendors_TableName = "APVendors";

        /// <summary>
        /// APTaxUsage Table Name Constant.
        /// </summary>
        public const string APTaxUsage = "APTaxUsage";     
        #endregion        
         

        #endregion

        #region Constructors
        /// <summary>
        /// The class does not contain any instance members.
        /// </summary>
        private APServiceConstants()
        {
        }
        #endregion               
    }
}
