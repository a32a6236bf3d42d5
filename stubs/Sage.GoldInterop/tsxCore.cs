// Stand-in for the product's Sage.GoldInterop core services (tsxCore), which are not available here:
// only the members that the callers use. Preferences are kept in keyed value sets under the
// application data folder, one a location (Registry\Preferences\<location>.xml, see
// Sage.Configuration.DataRegistry): section and key as the caller names them (see XPref). Quick log entries are kept
// the same way, in Registry\Logs\QuickLog.xml, one section an entry; a log type is logged unless the set
// Registry\Logs\LogSetup.xml, section "LogTypes", gives its number the value 0.
using System;
using Sage.Configuration;

namespace Sage.GoldInterop
{
	public static class tsxCore
	{
		/// <summary>Where a preference is kept.</summary>
		public enum PrefLocation
		{
			Machine,
			PREF_LOCATION_SYSTEM
		}

		/// <summary>The preference's value, or null when it is not set.</summary>
		public static string GetPreference(PrefLocation location, string section, string key)
		{
			return DataRegistry.CreateKeyedValueSet(DataScope.Global, "Preferences", location.ToString()).GetValue(section, key);
		}

		/// <summary>The company data folder and user the core services work for (see Initialize).</summary>
		public static string DataFolder { get; private set; }

		public static string UserName { get; private set; }

		/// <summary>Sets the core services up for a company's data folder and user.</summary>
		public static void Initialize(string dataFolder, string userName, string password)
		{
			DataFolder = dataFolder;
			UserName = userName;
		}

		/// <summary>Whether the application of that abbreviation is installed (see tsxInstalledApps).</summary>
		public static bool IsAppInstalled(string appAbbreviation)
		{
			foreach (tsxInstalledApps.tsInstalledAppInfo app in new tsxInstalledApps().GetApplicationInfo())
			{
				if (string.Equals(app.Abbreviation, appAbbreviation, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>Writes a log entry; gives its id.</summary>
		public static string CreateLogEntry(string task, string message, string details, int logTypeId, int logSeverityId, string styleSheet)
		{
			string id = Guid.NewGuid().ToString("N").ToUpperInvariant();
			IKeyedValues log = DataRegistry.CreateKeyedValueSet(DataScope.Global, "Logs", "QuickLog");
			log.SetValue(id, "Task", task);
			log.SetValue(id, "Message", message);
			log.SetValue(id, "Details", details);
			log.SetValue(id, "LogType", logTypeId.ToString());
			log.SetValue(id, "Severity", logSeverityId.ToString());
			log.SetValue(id, "StyleSheet", styleSheet);
			return id;
		}

		/// <summary>Whether entries of the log type are logged.</summary>
		public static bool LogTypeSelected(int logTypeId)
		{
			return DataRegistry.CreateKeyedValueSet(DataScope.Global, "Logs", "LogSetup").GetValue("LogTypes", logTypeId.ToString()) != "0";
		}
	}
}
