// Stand-in for the Contracts entity service (CN_Entity_Commands), whose application is not available here: the
// contracts' current month, kept in the settings record of the company's Settings.CNS (table
// CNS_SETTINGS__CN_SETTINGS, SMONTH).
using Sage.AOF;
using Sage.ELNETIA.Contracts.Public;

namespace Sage.ELNETIA.EntityCommands
{
	public class CNEntityCommands
	{
		public const string Settings = "CNS_SETTINGS__CN_SETTINGS";

		/// <summary>CNData, table CNAccountingPeriods: the contracts' current month (SMONTH).</summary>
		public void GetCNAccountingPeriods(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, CNServiceConstants.DataSetName, CNServiceConstants.CNAccountingPeriods_TableName, "SELECT SMONTH FROM " + Settings);
		}
	}
}
