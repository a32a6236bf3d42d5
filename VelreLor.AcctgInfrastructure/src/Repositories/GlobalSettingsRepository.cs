using System.IO;
using Sage.Configuration;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The installation's global settings: the journals are saved under Journals in the accounting application data.</summary>
	public class GlobalSettingsRepository : IGlobalSettingsRepository
	{
		public string GetJournalFolder(string application)
		{
			return Path.Combine(Paths.Accounting.ApplicationDataFolder, "Journals", application);
		}
	}
}
