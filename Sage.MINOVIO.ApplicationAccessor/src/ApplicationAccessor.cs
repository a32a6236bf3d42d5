using System;
using Sage.GoldInterop;

namespace Sage.MINOVIO.ApplicationAccessor
{
	/// <summary>Tells whether an accounting application is installed, by its abbreviation (JC, CM, CN, ...).</summary>
	public static class ApplicationAccessor
	{
		public static bool IsApplicationInstalled(string abbreviation)
		{
			foreach (tsxInstalledApps.tsInstalledAppInfo app in new tsxInstalledApps().GetApplicationInfo())
			{
				if (string.Equals(app.Abbreviation, abbreviation, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
