// Stand-in for the product's Sage.GoldInterop preference names (XPref), which are not available here:
// the sections, keys and values of the preferences that the callers read (see tsxCore.GetPreference).
namespace Sage.GoldInterop
{
	public static class XPref
	{
		/// <summary>The section of the program's own preferences.</summary>
		public const string XPREF_TSPREF = "TSPref";

		/// <summary>How menu items the user may not use are shown.</summary>
		public const string XPREF_SECURED_MENU_DISPLAY = "SecuredMenuDisplay";

		/// <summary>XPREF_SECURED_MENU_DISPLAY's value for not showing them.</summary>
		public const string XPREF_SEC_NO_DISPLAY = "NoDisplay";

		/// <summary>Whether the customer takes part in PEP data collection.</summary>
		public const string XPREF_PEP_OPT_OUT = "PEPOptOut";

		/// <summary>XPREF_PEP_OPT_OUT's value for taking part (the default).</summary>
		public const string XPREF_PEP_EVALUATE = "Evaluate";

		/// <summary>XPREF_PEP_OPT_OUT's value for opting out.</summary>
		public const string XPREF_PEP_DECLINE = "Decline";
	}
}
