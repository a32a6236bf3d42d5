namespace Sage.ELNETIA.Contracts.Public
{
	/// <summary>
	/// Constants used for help access in the contracts module.
	/// </summary>
	public sealed class CNHelpConstants
	{
		#region Constants

		public const string CN_HTMLHELP_FILE							= "CN.CHM";		// General contract mgmt file
			
		// New contract
		public const int CN_NewContract_MajorHelpID						= 10010;

		// Contract maintenance
		public const int CN_Contract_GeneralPage_MajorHelpID			= 10045;

		#endregion

		#region Constructors

		/// <summary>
		/// The private constructor and sealed modifier keep this class from being instantiated or
		/// derived; it holds only constants.
		/// </summary>
		private CNHelpConstants() { }		

		#endregion
	}
}
