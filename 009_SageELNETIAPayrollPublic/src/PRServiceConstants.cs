namespace Sage.ELNETIA.Payroll.Public {
	/// <summary>
	/// Contains constant values associated with the PR Entity Commands services.
	/// </summary>
	public sealed class PRServiceConstants {
		#region Constants

		#region Command constants
		/// <summary>
		/// Used to specify the Payroll service name when using Entity Commands from Visual Basic.
		/// </summary>
		public const string PRServiceName = "PR_Entity_Commands";

		/// <summary>
		/// Retrieves the PRControls table.
		/// </summary> 
		public const string PRControls_GetCommand = "GetPRControls";

		/// <summary>
		/// Updates the PRControls table.
		/// </summary>
		public const string PRControls_UpdateCommand = "UpdatePRControls";

		/// <summary>
		/// Retrieves the PRGLAccounts table.
		/// </summary>
		public const string PRGLAccounts_GetCommand = "GetPRGLAccounts";

		/// <summary>
		/// Updates the PRGLAccounts table.
		/// </summary>
		public const string PRGLAccounts_UpdateCommand = "UpdatePRGLAccounts";

		/// <summary>
		/// Retrieves the PRAccountingPeriods table.
		/// </summary>
		public const string PRAccountingPeriods_GetCommand = "GetPRAccountingPeriods";

		/// <summary>
		/// Updates the PRAccountingPeriods table.
		/// </summary>
		public const string PRAccountingPeriods_UpdateCommand = "UpdatePRAccountingPeriods";

		/// <summary>
		/// Retrieves the PRIntercompanyAccounts table.
		/// </summary>
		public const string PRIntercompanyAccounts_GetCommand = "GetPRIntercompanyAccounts";

		/// <summary>
		/// Updates the PRIntercompanyAccounts table.
		/// </summary>
		public const string PRIntercompanyAccounts_UpdateCommand = "UpdatePRIntercompanyAccounts";

		/// <summary>
		/// Retrieves the PRGLEntrySettings table.
		/// </summary>
		public const string PRGLEntrySettings_GetCommand = "GetPRGLEntrySettings";

		/// <summary>
		/// Updates the PRGLEntrySettings table.
		/// </summary>
		public const string PRGLEntrySettings_UpdateCommand = "UpdatePRGLEntrySettings";

		/// <summary>
		/// Retrieves the PRCMSettings table.
		/// </summary>
		public const string PRCMSettings_GetCommand = "GetPRCMSettings";

		/// <summary>
		/// Updates the PRCMSettings table.
		/// </summary>
		public const string PRCMSettings_UpdateCommand = "UpdatePRCMSettings";

		/// <summary>
		/// Retrieves the PRBLDistributionControls table.
		/// </summary>
		public const string PRBLDistributionControls_GetCommand = "GetPRBLDistributionControls";

		/// <summary>
		/// Updates the PRBLDistributionControls table.
		/// </summary>
		public const string PRBLDistributionControls_UpdateCommand = "UpdatePRBLDistributionControls";

		/// <summary>
		/// Retrieves the PRJCEntrySettings table.
		/// </summary>
		public const string PRJCEntrySettings_GetCommand = "GetPRJCEntrySettings";

		/// <summary>
		/// Updates the PRJCEntrySettings records.
		/// </summary>
		public const string PRJCEntrySettings_UpdateCommand = "UpdatePRJCEntrySettings";

		/// <summary>
		/// Prefills PRGLAccounts table based on setup for GL default accounts.
		/// </summary>
		public const string PrefillPRGLAccountsFromConfiguration = "PrefillPRGLAccountsFromConfiguration";

		/// <summary>
		/// Retrieves a list of records from the PRPayGroup (PR_SETUP_GROUPS) table.
		/// </summary>
		public const string PRPayGroup_GetListCommand = "PRPayGroup_GetListCommand";

		/// <summary>
		/// Retrieves a list of records from the PRPayID (PR_SETUP_PAY) table.
		/// </summary>	
		public const string PRPayID_GetListCommand = "PRPayID_GetListCommand";

		/// <summary>
		/// Retrieves a specific PR_SETUP_PAY record.
		/// </summary>	
		public const string PRPayID_GetCommand = "PRPay_GetCommand";

		/// <summary>
		/// Retrieves a list of records from the PRDeductionID (PR_SETUP_DEDUCTION) table.
		/// </summary>		
		public const string PRDeductionID_GetListCommand = "PRDeductionID_GetListCommand";

		/// <summary>
		/// Retrieves a specific PR_SETUP_DEDUCTION record.
		/// </summary>		
		public const string PRDeductionID_GetCommand = "PRDeduction_GetCommand";

		/// <summary>
		/// Retrieves a list of records from the PRFringeID (PR_SETUP_FRINGE) table.
		/// </summary>	
		public const string PRFringeID_GetListCommand = "PRFringeID_GetListCommand";

		/// <summary>
		/// Retrieves a specific PR_SETUP_FRINGE record.
		/// </summary>	
		public const string PRFringeID_GetCommand = "PRFringeID_GetCommand";

		/// <summary>
		/// Use the GetAllPREmployees command to retrieve all employees.
		/// </summary>
		public const string PRAllEmployees_GetCommand = "GetAllPREmployees";

		/// <summary>
		/// Use the UpdatePREmployee command to update a PREmployee table.
		/// </summary>
		public const string PREmployee_UpdateCommand = "UpdatePREmployee";

		/// <summary>
		/// Use the GetEmployeeCountForId command to get the total number of employees that has the specific employee id.
		/// </summary>
		public const string PREmployeeCountForId_GetCommand = "GetEmployeeCountForId";

		/// <summary>
		/// Retrieves all employee records needed for setup central.
		/// </summary>
		public const string PRAllEmployeesForSetupCentral_GetCommand = "GetAllEmployeesForSetupCentral";

		/// <summary>
		/// Use the UnlockPREmployee command to unlock all employees in the PREmployee table.
		/// </summary>
		public const string PREmployees_Unlock = "UnlockPREmployee";

		/// <summary>
		/// Use the GetAllEmployeePays command to retrieve all employee pay records.
		/// </summary>
		public const string PRAllEmployeePays_GetCommand = "GetAllEmployeePays";

		/// <summary>
		/// Use the UpdateEmployeePays command to update the PREmployeePays table.
		/// </summary>
		public const string PREmployeePays_UpdateCommand = "UpdateEmployeePays";

		/// <summary>
		/// Use the GetEmployeePaysCount command to get the number of records in the PREmployeePays table.
		/// </summary>
		public const string PREmployeePays_GetCountCommand = "GetEmployeePaysCount";

		/// <summary>
		/// Use the GetEmptyEmployeePaysTable command to get an empty employee pays table.
		/// </summary>
		public const string PREmployeePays_GetEmptyTable = "GetEmptyEmployeePaysTable";

		/// <summary>
		/// Use the GetAllEmployeeDeductions command to retrieve all employee deductions records.
		/// </summary>
		public const string PRAllEmployeeDeductions_GetCommand = "GetAllEmployeeDeductions";

		/// <summary>
		/// Use the UpdateEmployeeDeductions command to update the PREmployeeDeductions table.
		/// </summary>
		public const string PREmployeeDeductions_UpdateCommand = "UpdateEmployeeDeductions";

		/// <summary>
		/// Use the GetEmployeeDeductionsCount command to get the number of records in the PREmployeeDeductions table.
		/// </summary>
		public const string PREmployeeDeductions_GetCountCommand = "GetEmployeeDeductionsCount";

		/// <summary>
		/// Use the GetEmptyEmployeeDeductionsTable command to get an empty employee deductions table.
		/// </summary>
		public const string PREmployeeDeductions_GetEmptyTable = "GetEmptyEmployeeDeductionsTable";

		/// <summary>
		/// Use the GetAllEmployeeFringes command to retrieve all employee fringe records.
		/// </summary>
		public const string PRAllEmployeeFringes_GetCommand = "GetAllEmployeeFringes";

		/// <summary>
		/// Use the UpdateEmployeeFringes command to update the PREmployeeFringes table.
		/// </summary>
		public const string PREmployeeFringes_UpdateCommand = "UpdateEmployeeFringes";

		/// <summary>
		/// Use the GetEmployeeFringesCount command to get the number of records in the PREmployeeFringes table.
		/// </summary>
		public const string PREmployeeFringes_GetCountCommand = "GetEmployeeFringesCount";

		/// <summary>
		/// Use the GetEmptyEmployeeFringesTable command to get an empty employee fringes table.
		/// </summary>
		public const string PREmployeeFringes_GetEmptyTable = "GetEmptyEmployeeFringesTable";

		/// <summary>
		/// Use the GetAllEmployeeStates command to retrieve all employee state records.
		/// </summary>
		public const string PRAllEmployeeStates_GetCommand = "GetAllEmployeeStates";

		/// <summary>
		/// Use the GetAllEmployeeStatesWithAdditionalEmployeeData command to retrieve all employee state records plus
		/// some additional data from the PREmployee table.
		/// </summary>
		public const string PRAllEmployeeStatesWithAdditionalEmployeeData_GetCommand = "GetAllEmployeeStatesWithAdditionalEmployeeData";

		/// <summary>
		/// Use the UpdateEmployeeStates command to update the PREmployeeStates table.
		/// </summary>
		public const string PREmployeeStates_UpdateCommand = "UpdateEmployeeStates";

		/// <summary>
		/// Use the GetEmployeeStatesCount command to get the number of records in the PREmployeeStates table.
		/// </summary>
		public const string PREmployeeStates_GetCountCommand = "GetEmployeeStatesCount";

		/// <summary>
		/// Use the GetEmptyEmployeeStatesTable command to get an empty employee states table.
		/// </summary>
		public const string PREmployeeStates_GetEmptyTable = "GetEmptyEmployeeStatesTable";

		/// <summary>
		/// Use the UnlockPREmployeeStates command to unlock the PREmployeeStates table.
		/// </summary>
		public const string PREmployeeStates_Unlock = "UnlockPREmployeeStates";

		/// <summary>
		/// Use the GetAllEmployeeTax command to retrieve all employee tax records.
		/// </summary>
		public const string PRAllEmployeeTax_GetCommand = "GetAllEmployeeTax";

		/// <summary>
		/// Use the GetAllEmployeeTax_Locked command to retrieve all employee tax records using Read Committed Snapshot Isolation
		/// (and thus, retrieve records that are locked).
		/// </summary>
		public const string PRAllEmployeeTax_GetLockedCommand = "GetAllEmployeeTax_Locked";

		/// <summary>
		/// Use the UpdateEmployeeTax command to update the PREmployeeTax table.
		/// </summary>
		public const string PREmployeeTax_UpdateCommand = "UpdateEmployeeTax";

		/// <summary>
		/// Use the GetEmployeeTaxCount command to get the number of records in the PREmployeeTax table.
		/// </summary>
		public const string PREmployeeTax_GetCountCommand = "GetEmployeeTaxCount";

		/// <summary>
		/// Use the UnlockPREmployeeTax command to unlock the PREmployeeTax table.
		/// </summary>
		public const string PREmployeeTax_Unlock = "UnlockPREmployeeTax";

		/// <summary>
		/// Use the GetAllEmployeeData command to retrieve all employee data plus
		/// the tax status for those employees.
		/// </summary>
		public const string PRAllEmployeeData_GetCommand = "GetAllEmployeeData";

		/// <summary>
		/// Use the UpdateAllEmployeeData command to update all employee data.
		/// </summary>
		public const string PRAllEmployeeData_UpdateCommand = "UpdateAllEmployeeData";

		/// <summary>
		/// Service command for getting a DataTable with employee's details using a PRData DataSet as the source.
		/// </summary>
		public const string PRGetEmployeeDetailsDataFromPRData = "PRGetEmployeeDetailsDataFromPRData";

		/// <summary>
		/// Use this command to retrieve the employee states and taxes for a specific employee from entering time worked.
		/// </summary>
		public const string PRGetEmployeeStatesAndTaxesForEnteringTimeWorked = "PRGetEmployeeStatesAndTaxesForEnteringTimeWorked";

		/// <summary>
		/// Use this command to change the employee states and taxes values for the tables - PREmployeeStates and
		/// PREmployeeTax for a specific employee from entering time worked.
		/// </summary>
		public const string PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked = "PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked";

		/// <summary>
		/// Use this command to unlock the states and taxes for a specific employee from entering time worked.
		/// </summary>
		public const string PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked = "PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked";

		/// <summary>
		/// Retrieves the list of records in PRX_TAX_STATE_TAX_GROUP table.
		/// </summary>
		public const string PRStateTaxGroup_GetListCommand = "GetPRStateTaxGroupList";

		/// <summary>
		/// Retrieves the list of records in PRX_TAX_LOCAL_TAX_GROUP table.
		/// </summary>
		public const string PRLocalTaxGroup_GetListCommand = "GetPRLocalTaxGroupList";

		/// <summary>
		/// Retrieves the list of records in PRX_TAX_STATUS table.
		/// </summary>
		public const string PRTaxStatus_GetListCommand = "GetPRTaxStatusList";

		/// <summary>
		/// Retrieves a record count from the PRX_TAX_STATUS table.
		/// </summary>
		public const string PRTaxStatus_GetCountCommand = "GetPRTaxStatusCount";

		/// <summary>
		/// Gets the count for a specific tax id/status in the tax status table.
		/// </summary>
		public const string PRTaxStatus_GetCountByIdAndStatusCommand = "GetPRTaxStatusCountByIdAndStatus";

		/// <summary>
		/// Retrieves a specific tax ID from the PRX_TAX table.
		/// </summary>
		public const string PRTaxByTaxID_GetCommand = "GetPRXTaxByTaxID";

		/// <summary>
		/// Retrieves the list of records in PRS_SYSTEM_COST_CODE_WORKERS'_COMP table.
		/// </summary>
		public const string PRCostCodeWorkersCompGroup_GetListCommand = "GetPRCostCodeWorkersCompGroupList";


		#region PSA Commands
			/// <summary>
			/// Command for calling the PSUpdate.CreatePRM method.
			/// </summary>
		public const string CreatePRM = "CreatePRM";
			/// <summary>
			/// Command for calling the PSUpdate.CreatePRS method.
			/// </summary>
		public const string CreatePRS = "CreatePRS";
			/// <summary>
			/// Command for calling the PSUpdate.ApplyPRSOverridesIfJCInstalled method.
			/// </summary>
		public const string ApplyPRSOverridesIfJCInstalled = "ApplyPRSOverridesIfJCInstalled";
			/// <summary>
			/// Command for calling the PSUpdate.ApplyPRSOverridesIfBLInstalled method.
			/// </summary>
		public const string ApplyPRSOverridesIfBLInstalled = "ApplyPRSOverridesIfBLInstalled";
		#endregion PSA Commands
		#endregion Command constants

		#region Execute constants
		/// <summary>
		/// Used to specify a MissingRequiredFields SQL command when calling the Execute method of the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PRGLEntrySettings_MissingRequiredFieldsCommand, int? EnhancedCode = null, output int? count)
		/// </summary>
		public const string PRGLEntrySettings_MissingRequiredFieldsCommand = "MissingRequiredFields";
		#endregion Execute constants

		#region DataSet constants
		/// <summary>
		/// Used to identify a PR DataSet.
		/// </summary>
		public const string DataSetName = "PRData";

		/// <summary>
		/// Used to identify the PR Employee Details DataSet.
		/// </summary>
		public const string EmployeeDetailsDataSetName = "PREmployeeDetailsData";



		/// <summary>
		/// Used to identify the PRControls table in a DataSet.
		/// </summary>
		public const string PRControls_TableName = "PRControls";

		/// <summary>
		/// Used to identify the PRGLAccounts table in a DataSet.
		/// </summary>
		public const string PRGLAccounts_TableName = "PRGLAccounts";

		/// <summary>
		/// Used to identify the PRAccountingPeriods table in a DataSet.
		/// </summary>
		public const string PRAccountingPeriods_TableName = "PRAccountingPeriods";

		/// <summary>
		/// Used to identify the PRIntercompanyAccounts table in a DataSet.
		/// </summary>
		public const string PRIntercompanyAccounts_TableName = "PRIntercompanyAccounts";

		/// <summary>
		/// Used to identify the PRGLEntrySettings table in a DataSet.
		/// </summary>
		public const string PRGLEntrySettings_TableName = "PRGLEntrySettings";

		/// <summary>
		/// Used to identify the PRCMSettings table in a DataSet.
		/// </summary>
		public const string PRCMSettings_TableName = "PRCMSettings";

		/// <summary>
		/// Used to identify the PRBLDistributionControls table in a DataSet.
		/// </summary>
		public const string PRBLDistributionControls_TableName = "PRBLDistributionControls";

		/// <summary>
		/// Used to identify the PRJCEntrySettings table in a DataSet.
		/// </summary>
		public const string PRJCEntrySettings_TableName = "PRJCEntrySettings";

		/// <summary>
		/// Used to identify the PR Employee table in a DataSet.
		/// </summary>
		public const string PREmployee_TableName = "PREmployee";

		/// <summary>
		/// Used to identify the PR Employee Pays table in a DataSet.
		/// </summary>
		public const string PREmployeePays_TableName = "PREmployeePays";

		/// <summary>
		/// Used to identify the PR Employee Deductions table in a DataSet.
		/// </summary>
		public const string PREmployeeDeductions_TableName = "PREmployeeDeductions";
		
		/// <summary>
		/// Used to identify the PR Employee Fringes table in a DataSet.
		/// </summary>
		public const string PREmployeeFringes_TableName = "PREmployeeFringes";

		/// <summary>
		/// Used to identify the PR Employee States table in a DataSet.
		/// </summary>
		public const string PREmployeeStates_TableName = "PREmployeeStates";

		/// <summary>
		/// Used to identify the PR Employee Tax table in a DataSet.
		/// </summary>
		public const string PREmployeeTax_TableName = "PREmployeeTax";

		/// <summary>
		/// Used to identify the PR PayID table.
		/// </summary>
		public const string PRPayID_TableName = "PRPayIDs";

		/// <summary>
		/// Used to identify the PR DeductionID table.
		/// </summary>
		public const string PRDeductionID_TableName = "PRDeductionIDs";

		/// <summary>
		/// Used to identify the PR FringeID table.
		/// </summary>
		public const string PRFringeID_TableName = "PRFringeIDs";

		/// <summary>
		/// Used to identify the PR Pay Group table.
		/// </summary>
		public const string PRPayGroup_TableName = "PRPayGroups";

		/// <summary>
		/// Used to identify the PR Tax Status table.
		/// </summary>
		public const string PRTaxStatus_TableName = "PRTaxStatus";

		/// <summary>
		/// Used to identify the PR Tax table.
		/// </summary>
		public const string PRTax_TableName = "PRTax";
		#endregion DataSet constants

		#region DataConnection constants
		/// <summary>
		/// Used to specify the Employee count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeeCountForId_GetCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeeCount_ReturnParam = "PREmployeeCount";

		/// <summary>
		/// Used to specify the PR Employee Pays count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeePays_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeePaysCount_ReturnParam = "PREmployeePaysCount";

		/// <summary>
		/// Used to specify the PR Employee Deductions count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeeDeductions_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeeDeductionsCount_ReturnParam = "PREmployeeDeductionsCount";

		/// <summary>
		/// Used to specify the PR Employee Fringes count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeeFringes_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeeFringesCount_ReturnParam = "PREmployeeFringesCount";

		/// <summary>
		/// Used to specify the PR Employee States count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeeStates_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeeStatesCount_ReturnParam = "PREmployeeStatesCount";

		/// <summary>
		/// Used to specify the PR Employee Tax count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PREmployeeTax_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PREmployeeTaxCount_ReturnParam = "PREmployeeTaxCount";

		/// <summary>
		/// Used to specify the PR Tax Status count return parameter name when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PRTaxStatus_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PRTaxStatusCount_ReturnParam = "PRTaxStatusCount";

		/// <summary>
		/// Used to specify the count return parameter name when using the MissingRequiredFields command in the DataConnection class.
		/// </summary>
		public const string MissingRequiredFieldsCount = "MissingRequiredFieldsCount";

		#region Parameter constants
		/// <summary>
		/// Used to specify the PR TaxStatus ID input parameter (the "@TSID") when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PRTaxStatus_GetCountCommand, string strEmpID, out int count);
		/// </summary>
		public const string PRTaxStatusID_InputParam = "@TSID";

		/// <summary>
		/// Used to specify the PR TaxStatus input parameter (the "@TSSTAT") when using Entity Commands from the DataConnection class.
		/// Example: ucei_pr.Execute(PRServiceConstants.PRTaxStatus_GetCountByIdAndStatusCommand, string strEmpID, string strStatus, out int count);
		/// </summary>
		public const string PRTaxStatus_InputParam = "@TSSTAT";

		/// <summary>
		/// Used to specify the PR EmployeeID input parameter (the "@employeeID") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PREmployeeCountForId_GetCommand, string strEmpID, out int count)
		/// </summary>
		public const string PREmployeeID_InputParam = "@employeeID";

		/// <summary>
		/// Used to specify the PR PayID input parameter (the "@payID") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PRPayID_GetCommand, string strPayID, out int count)
		/// </summary>
		public const string PRPayID_InputParam = "@payID";

		/// <summary>
		/// Used to specify the PR FringeID input parameter (the "@fringeID") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PRFringeID_GetCommand, string strFringeID, out int count)
		/// </summary>
		public const string PRFringeID_InputParam = "@fringeID";

		/// <summary>
		/// Used to specify the PR DeductionID input parameter (the "@deductionID") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PRDeductionID_GetCommand, string strDeductionID, out int count)
		/// </summary>
		public const string PRDeductionID_InputParam = "@deductionID";

		/// <summary>
		/// Used to specify the PR State input parameter (the "@state") when using Entity Commands from the DataConnection class.
		/// </summary>
		public const string PRState_InputParam = "@state";

		/// <summary>
		/// Used to specify the PR TaxID input parameter (the "@taxID") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PRTaxByTaxID_GetCommand, string taxID, int taxLevel, out DataTable dtResult);
		/// </summary>
		public const string PRTaxID_InputParam = "@taxID";
		
		/// <summary>
		/// Used to specify the PR TaxLevel input parameter (the "@level") when using Entity Commands from the DataConnection class.
		/// Example: uce_pr.Execute(PRServiceConstants.PRTaxByTaxID_GetCommand, string taxID, int taxLevel, out DataTable dtResult);
		/// </summary>
		public const string PRTaxLevel_InputParam = "@level";
		#endregion Parameter constants
		#endregion DataConnection constants

		#region Other constants

		/// <summary>
		/// Returns the name of the PRX Tax State Tax Group table.
		/// </summary>
		public static string PRStateTaxGroupTableName
		{
			// This is a property rather than a const, so each caller reads the name when it runs
			// instead of having the string copied into its own assembly at compile time. The value
			// is the same on every call. It is the table name that PRStateTaxGroup_GetListCommand
			// documents as its source.
			get
			{
				// The name is written in upper case with underscores, unlike the DataSet table
				// names declared above. Any comparison against a DataTable name has to match this
				// exact spelling, and DataTable name lookups may be case sensitive, so the casing
				// matters.
				return "PRX_TAX_STATE_TAX_GROUP";
			}
		}

		/// <summary>
		/// Returns the name of the PRX Tax Local Tax Group table.
		/// </summary>
		public static string PRLocalTaxGroupTableName
		{
			// This works the same way as PRStateTaxGroupTableName. Because it is a property and
			// not a const, a new value reaches callers without them being recompiled. The table it
			// names is the one read by PRLocalTaxGroup_GetListCommand.
			get
			{
				// The string has to stay the same as the table name that the local tax group list
				// command works against.
				return "PRX_TAX_LOCAL_TAX_GROUP";
			}
		}

		/// <summary>
		/// Returns the name of the PRS System Cost Code Workers' Comp table.
		/// </summary>
		public static string PRCostCodeWorkersCompGroupTableName
		{
			// This property names the table read by PRCostCodeWorkersCompGroup_GetListCommand. The
			// name contains an apostrophe.
			get
			{
				// The apostrophe is part of the name. If this string is ever placed into SQL text,
				// it must be quoted or bracketed as an identifier, or the statement will not
				// parse.
				return "PRS_SYSTEM_COST_CODE_WORKERS'_COMP";
			}
		}
		#endregion Other constants
		#endregion Constants

		#region Constructors
		/// <summary>
		/// The constructor is private, so no instance can be made. The consts and static properties
		/// are all reached through the type name, and a sealed class with no public constructor
		/// cannot be created or inherited from outside this file.
		/// </summary>
		private PRServiceConstants()
		{
			//Constructor is private because all properties and fields are constants
			//and thus can be accessed without creating instance of this class
		}
		#endregion
	}
}
