using System.IO;
using Sage.Configuration;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// The product's log files.
	/// </summary>
	public static class Logging
	{
		/// <summary>The log of Crystal report upgrades: Logs\CrystalReportsUpgrade.log in the application data folder.</summary>
		public static TextFileLog GetCrystalReportsUpgradeLog(bool silentMode)
		{
			return new TextFileLog(Path.Combine(Paths.Accounting.ApplicationDataFolder, "Logs", "CrystalReportsUpgrade.log"), silentMode);
		}
	}
}
