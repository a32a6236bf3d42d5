// Stand-in for the Accounts Receivable entity service (AR_Entity_Commands), whose application is not available here:
// the AR settings record of the company's Master.ARM (table ARM_MASTER__AR_SETTINGS: SLSTINV the last invoice,
// SLSTINN the last draw number, SDRWNUM the draw numbering).
using System;
using Sage.AOF;
using Sage.ELNETIA.AccountsReceivable.Public;

namespace Sage.ELNETIA.EntityCommands
{
	public class AREntityCommands
	{
		public const string Settings = "ARM_MASTER__AR_SETTINGS";

		/// <summary>ARData, table ARSettings: the AR settings.</summary>
		public void GetARSettings(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, ARServiceConstants.DataSetName, ARServiceConstants.ARSettings_TableName,
				"SELECT SLSTINV, SLSTINN, SDRWNUM FROM " + Settings,
				"SLSTINV", typeof(string), "SLSTINN", typeof(uint), "SDRWNUM", typeof(short));
		}

		/// <summary>Saves the last invoice and draw numbers of the ARData handed in (table ARSettings).</summary>
		public void UpdateARSettings(WorkingSet workingSet)
		{
			CompanyTables.Accessor(workingSet).UpdateFromDataTable("SELECT SLSTINV, SLSTINN FROM " + Settings,
				CompanyTables.Given(workingSet, ARServiceConstants.DataSetName, ARServiceConstants.ARSettings_TableName));
		}
	}
}
