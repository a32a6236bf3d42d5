using System.IO;

namespace Sage.Configuration.SSV
{
	/// <summary>
	/// Vets at a program's start that the installation's configuration can be used: the accounting
	/// program folder and the application data folder that the settings point at exist.
	/// </summary>
	public static class SSVAppStartupChecker
	{
		public static bool Exec()
		{
			return Directory.Exists(Paths.Accounting.WorkstationFolder) && Directory.Exists(Paths.Accounting.ApplicationDataFolder);
		}
	}
}
