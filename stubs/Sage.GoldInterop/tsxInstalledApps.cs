// Stand-in for the product's Sage.GoldInterop list of installed accounting applications (tsxInstalledApps), which is
// not available here: only the members that the callers use. The installed applications are the keyed values of the
// set Registry\InstalledApplications\Applications.xml under the application data folder (see
// Sage.Configuration.DataRegistry), section "Applications": the key is the abbreviation, the value the display name.
using System.Collections.Generic;
using Sage.Configuration;

namespace Sage.GoldInterop
{
	public class tsxInstalledApps
	{
		public class tsInstalledAppInfo
		{
			public tsInstalledAppInfo(string abbreviation, string displayName)
			{
				Abbreviation = abbreviation;
				DisplayName = displayName;
			}

			public string Abbreviation { get; private set; }

			public string DisplayName { get; private set; }

			/// <summary>Whether the user's EIS rights show the application; no EIS rights are kept here, so all are.</summary>
			public bool EIS_Enabled
			{
				get { return true; }
			}
		}

		public tsInstalledAppInfo[] GetApplicationInfo()
		{
			List<tsInstalledAppInfo> result = new List<tsInstalledAppInfo>();
			foreach (IKeyValueSet app in DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").GetAllKeyValueSets("Applications"))
			{
				result.Add(new tsInstalledAppInfo(app.Key, app.Value));
			}
			return result.ToArray();
		}

		/// <summary>All installed applications, including those that EIS rights hide.</summary>
		public tsInstalledAppInfo[] GetApplicationInfo_allapps()
		{
			return GetApplicationInfo();
		}
	}
}
