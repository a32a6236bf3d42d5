using System;
using System.Collections.Generic;
using System.IO;
using Interop.tsDataFolder;
using Sage.Configuration;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The companies of the installation: the data folders listed one a line in the dir files of
	/// the application data's Accounting\Misc folder (ts.dir in enterprise mode, then tswk.dir),
	/// each named by the company of its control file. Lines that are no data folder are skipped.
	/// </summary>
	public class CompanyList
	{
		/// <summary>One data folder of the installation's list, with its company.</summary>
		public class InstallListCompany
		{
			private readonly string _name;
			private readonly string _description;
			private readonly string _dataFolderPath;

			internal InstallListCompany(string name, string description, string dataFolderPath)
			{
				_name = name;
				_description = description;
				_dataFolderPath = dataFolderPath;
			}

			/// <summary>The company's name.</summary>
			public string Name
			{
				get { return _name; }
			}

			/// <summary>The data folder's own name.</summary>
			public string Description
			{
				get { return _description; }
			}

			public string DataFolderPath
			{
				get { return _dataFolderPath; }
			}
		}

		private readonly List<Company> _companies = new List<Company>();

		private CompanyList()
		{
		}

		public List<Company> Companies
		{
			get { return _companies; }
		}

		/// <summary>The companies, each with its data folders, in the order the dir files list them.</summary>
		public static CompanyList GetList()
		{
			CompanyList list = new CompanyList();
			foreach (InstallListCompany folder in GetInstallPathList())
			{
				Company company = list._companies.Find(delegate(Company c) { return string.Equals(c.CompanyName, folder.Name, StringComparison.OrdinalIgnoreCase); });
				if (company == null)
				{
					company = new Company(folder.Name);
					list._companies.Add(company);
				}
				company.DataFolders.Add(new Company.DataFolder(folder.DataFolderPath));
			}
			return list;
		}

		/// <summary>The data folders of the dir files, each once.</summary>
		public static List<InstallListCompany> GetInstallPathList()
		{
			List<InstallListCompany> folders = new List<InstallListCompany>();
			DataFolderClass dataFolder = new DataFolderClass();
			string misc = Paths.Accounting.MiscellaneousFolder;
			List<string> dirFiles = new List<string>();
			if (Paths.Accounting.SystemMode == SystemModeEnum.Enterprise)
			{
				dirFiles.Add(Path.Combine(misc, "ts.dir"));
			}
			dirFiles.Add(Path.Combine(misc, "tswk.dir"));
			foreach (string dirFile in dirFiles)
			{
				if (!File.Exists(dirFile))
				{
					continue;
				}
				foreach (string line in File.ReadAllLines(dirFile))
				{
					string path = line.Trim();
					if (!dataFolder.ValidDataFolder(path) || folders.Exists(delegate(InstallListCompany f) { return string.Equals(f.DataFolderPath, path, StringComparison.OrdinalIgnoreCase); }))
					{
						continue;
					}
					folders.Add(new InstallListCompany(dataFolder.GetCompanyName(path), Path.GetFileName(path.TrimEnd('\\', '/')), path));
				}
			}
			return folders;
		}
	}
}
