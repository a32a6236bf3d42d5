using System;
using System.IO;

namespace Sage.Configuration
{
	public static partial class Paths
	{
		/// <summary>
		/// The accounting folders. On one machine the workstation and the system folder are the
		/// accounting program folder (SAGE_ACCOUNTING_FOLDER), and the enterprise application data
		/// folder is the application data folder (SAGE_DATA_FOLDER).
		/// </summary>
		public sealed class AccountingPaths
		{
			internal AccountingPaths()
			{
			}

			public SystemModeEnum SystemMode
			{
				get
				{
					string value = System.Environment.GetEnvironmentVariable("SAGE_SYSTEM_MODE");
					return string.IsNullOrEmpty(value) ? SystemModeEnum.Standalone : (SystemModeEnum)Enum.Parse(typeof(SystemModeEnum), value, true);
				}
			}

			/// <summary>The accounting programs of this machine.</summary>
			public string WorkstationFolder
			{
				get { return Setting("SAGE_ACCOUNTING_FOLDER", SharedFolder); }
			}

			public string SystemFolder
			{
				get { return WorkstationFolder; }
			}

			public string ApplicationDataFolder
			{
				get { return DataFolder; }
			}

			public string EnterpriseAppDataFolder
			{
				get { return DataFolder; }
			}

			public string MiscellaneousFolder
			{
				get { return ApplicationDataFolderItem(@"Accounting\Misc"); }
			}

			public static string ReportsFolder
			{
				get { return ApplicationDataFolderItem("Reports"); }
			}

			public static string ApplicationDataFolderItem(string item)
			{
				return Combine(DataFolder, item);
			}

			internal static string DataFolder
			{
				get
				{
					return Setting("SAGE_DATA_FOLDER", Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Sage"));
				}
			}
		}
	}
}
