// Stand-in for the product's Sage.GoldInterop core services (tsxCore), which are not available here:
// only the members that the callers use. Preferences are kept in keyed value sets under the
// application data folder, one a location (Registry\Preferences\<location>.xml, see
// Sage.Configuration.DataRegistry): section and key as the caller names them (see XPref).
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
	}
}
