// Stand-in for the product's Sage.GoldInterop application information (MINOVIOApplicationInfo), which is not
// available here: only the members that the callers use. The values are the keyed values of the set
// Registry\ApplicationInfo\MINOVIO.xml under the application data folder (see Sage.Configuration.DataRegistry),
// section "MINOVIO": Version, SuiteVersion, InstallType ("Server" or "Workstation"), ClientId and ClientName.
// A workstation's "server" is that same set.
using Sage.Configuration;

namespace Sage.GoldInterop
{
	public class MINOVIOApplicationInfo
	{
		const string Section = "MINOVIO";

		public string AccountingFullCDVersion { get; private set; }

		public string SuiteVersion { get; private set; }

		public string RegistrationNumber { get; private set; }

		public string RegistrationName { get; private set; }

		static string Read(string key)
		{
			return DataRegistry.CreateKeyedValueSet(DataScope.Global, "ApplicationInfo", "MINOVIO").GetValue(Section, key) ?? string.Empty;
		}

		public void InitializeDataFields()
		{
			AccountingFullCDVersion = string.Empty;
			SuiteVersion = string.Empty;
			RegistrationNumber = string.Empty;
			RegistrationName = string.Empty;
		}

		/// <summary>The installed accounting version, also kept in AccountingFullCDVersion.</summary>
		public string GetMINOVIOVersion()
		{
			AccountingFullCDVersion = Read("Version");
			return AccountingFullCDVersion;
		}

		/// <summary>The installed suite version, also kept in SuiteVersion.</summary>
		public string GetMINOVIOSuiteVersion()
		{
			SuiteVersion = Read("SuiteVersion");
			return SuiteVersion;
		}

		public static string GetServerOrWorkStation()
		{
			return Read("InstallType");
		}

		public string GetMINOVIOClientId()
		{
			return Read("ClientId");
		}

		public string GetMINOVIOClientName()
		{
			return Read("ClientName");
		}

		/// <summary>Fills RegistrationNumber and RegistrationName from the server's registration.</summary>
		public void GetClientDataFromServer()
		{
			RegistrationNumber = Read("ClientId");
			RegistrationName = Read("ClientName");
		}
	}
}
