namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard
{
	/// <summary>
	/// Variables defining constants for the beginning balances wizard.
	/// </summary>
	public class BBConstants
	{
		// Constants for reconcile old system.
		public const string RECONCILEOLDSYSTEM = "ReconcileOldSystem";
		/// <summary>
		/// Settings node path; the key below is stored under it, so renaming either loses values
		/// already saved.
		/// </summary>
		public const string RECONCILENODEPATH = @"BBSetup\ReconcileOldSystem";
		public const string RECONCILEKEY = "Reconciled";

		// Constants for information if the wizard was launched for the first time
		public const string SUBSEQUENTLAUNCH = "SubsequentLaunch";

		// Constants for setting the interface.
		public const string INTERFACESETTINGPATH = @"BBSetup\InterfaceSettings";
		/// <summary>
		/// Stored under INTERFACESETTINGPATH and read back by name, so the string must stay the
		/// same.
		/// </summary>
		public const string INTERFACESETTINGSESTABLISHED = "InterfaceSettingsEstablished";

		// AP Related.
		public const string APPAGESELECTNODEPATH = @"BBSetup\APPageSelection";
		/// <summary>
		/// Stored under APPAGESELECTNODEPATH and read back by name; changing it drops the saved
		/// choice.
		/// </summary>
		public const string SIMPLEDETAILKEY = "DetailPageSelected";
		public const string ENTERPOANDSUBCONTRACT = "EnterPOandSubcontract";
		public const string BEGBALINFOCHMFILENAME = "BegBalInfo.chm";

		// AR Related.
		public const string ARPAGESELECTNODEPATH = @"BBSetup\ARPageSelection";
		/// <summary>
		/// Stored under ARPAGESELECTNODEPATH; the text must match what was saved.
		/// </summary>
		public const string PROGRESSBILLINGDETAIL = "ProgressBillingByContractItem";

		// General
		public const string BEGBALMODESTATUS = "BeginningBalancesMode";

		//AR constants for Web Method
		public const string ARRetrievalCommand = "AR_Entity_Commands:GetARSettings";
		/// <summary>
		/// Server command names take the form "Entity_Commands:Method" and must match the server
		/// exactly.
		/// </summary>
		public const string ARUpdateCommand = "AR_Entity_Commands:UpdateARSettings";

		//AP contants for Web Method
		public const string APRetrievalCommand = "AP_Entity_Commands:GetNonSummaryVendors";
		public const string APUpdateCommand = "AP_Entity_Commands:UpdateAPVendors";
		/// <summary>
		/// Alternate AP update command, separate from APUpdateCommand.
		/// </summary>
		public const string APUpdateCommandWithLog = "AP_Entity_Commands:APUpdateVendorTotalsForSimplePage";
	}
}
