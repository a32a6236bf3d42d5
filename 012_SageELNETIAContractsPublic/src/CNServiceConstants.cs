/*
 * Holds the string names that callers use to reach the contracts entity service: the service name,
 * its command names, the dataset and table names, and the parameter names for count queries. Every
 * value is a public const on a sealed class with a private constructor, so there is no shared
 * state and no call order. C# copies const values into calling assemblies at compile time, so a
 * changed value only reaches a caller after that caller is rebuilt.
 */
namespace Sage.ELNETIA.Contracts.Public
{
    /// <summary>
    /// Constants for the contracts entity service: command, dataset, table and parameter names.
    /// </summary>
    public sealed class CNServiceConstants
    {
        #region Constants

        // Service Constants
        public const string CNServiceName                               = "CN_Entity_Commands";


        // Accounting Periods commands
        public const string CNAccountingPeriods_GetCommand              = "GetCNAccountingPeriods";
        public const string CNAccountingPeriods_UpdateCommand           = "UpdateCNAccountingPeriods";

        // Contract Master Data commands
        public const string CNContractData_GetCommand                   = "GetContractDataByContractID";
        public const string CNContractData_UpdateCommand                = "UpdateContractDataByContractID";

        // Contract Unit commands
        public const string CNActiveContract_GetCommand                 = "GetCNActiveContract";
        public const string CNActiveContract_UpdateCommand              = "UpdateCNActiveContract";
        /// <summary>
        /// Lock and Unlock are grouped with the active contract commands, but unlike the names
        /// around them they have no CN prefix and no Get/Update form.
        /// </summary>
        public const string CNActiveContract_LockContractCommand        = "LockContract";
        public const string CNActiveContract_UnlockContractCommand      = "UnlockContract";

        // Contract Unit Item commands
        public const string CNActiveContractItems_GetCommand            = "GetCNActiveContractItems";
        public const string CNActiveContractItems_UpdateCommand         = "UpdateCNActiveContractItems";

        // Derived Contract Unit (Accounting) commands
        public const string CNActiveContractDerived_GetCommand          = "GetCNActiveContractDerived";
        public const string CNActiveContractDerived_UpdateCommand       = "UpdateCNActiveContractDerived";

        // Derived Contract Unit Item (Accounting) commands
        public const string CNActiveContractItemDerived_GetCommand      = "GetCNActiveContractItemDerived";
        public const string CNActiveContractItemDerived_UpdateCommand   = "UpdateCNActiveContractItemDerived";

		// Active Contract count commands
		public const string CNActiveContractCountByContractId           = "GetActiveContractCountByContractId";
		/// <summary>
		/// Unlike the other command constants, the count constants have no _GetCommand suffix,
		/// although their values start with Get; the one above is filtered by contract id, and this
		/// one names no filter.
		/// </summary>
		public const string CNActiveContractCount                       = "GetActiveContractCount";

		// Active Contract Item count commands
		public const string CNActiveContractItemCountByContractAndItemId= "GetActiveContractItemCountByContractAndItemId";

		// Document Numbering Commands
		public const string CreateCNS                                   = "CreateCNS";
        /// <summary>
        /// These values use the same CNC and CNA prefixes as the active contract table names below.
        /// </summary>
        public const string CreateCNC                                   = "CreateCNC";
        public const string CreateCNA                                   = "CreateCNA";


        // Service DataSet
        public const string DataSetName                                 = "CNData";

        // Table names
        public const string CNSettings_TableName                        = "CNSettings";
        public const string CNAccountingPeriods_TableName               = "CNAccountingPeriods";
        /// <summary>
        /// The first two table names are camel case, while the active contract tables are upper
        /// case with underscores.
        /// </summary>
        public const string CNActiveContract_TableName                  = "CNC_ACTIVE_CONTRACT";
        public const string CNActiveContractItem_TableName              = "CNC_ACTIVE_CONTRACT_ITEM";
        public const string CNActiveContractDerived_TableName           = "CNA_ACTIVE_CONTRACT_DERIVED";
        public const string CNActiveContractItemDerived_TableName       = "CNA_ACTIVE_CONTRACT_ITEM_DERIVED";

		// Input params for returning counts
		public const string ContractId_InputParam						= "@contract";
		/// <summary>
		/// The input parameter names start with @, but the two return names below do not.
		/// </summary>
		public const string ContractItemId_InputParam					= "@contractItem";
		public const string ContractCount_ReturnParam                  = "ContractCount";
		public const string ContractItemCount_ReturnParam               = "ContractItemCount";


		#endregion

		#region Constructors

		/// <summary>
		/// The private constructor stops anyone creating an instance, since the class holds only
		/// constants.
		/// </summary>
		private CNServiceConstants() { }

        #endregion
    }
}
