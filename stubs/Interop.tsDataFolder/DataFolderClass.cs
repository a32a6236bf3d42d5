// Stand-in for the product's data folder COM server (ProgID tsDataFolder.DataFolder), which is not
// available here. A company data folder is a folder holding the company's control file TS.CTL; here
// that file is plain XML: <ControlFile CompanyName="..." Description="..."> with the company's custom descriptions
// (see Interop.tsGoldControlFile). The user's last data folder and whether to use it are kept per
// user in a keyed value set (Registry\DataFolder\<user>.xml under the application data folder,
// section "DataFolder", keys "LastDataFolder" and "UseLastDataFolder").
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Configuration;

namespace Interop.tsDataFolder
{
	[ProgId("tsDataFolder.DataFolder")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFolderClass : IDataFolder, DataFolder
	{
		private const string ControlFileName = "TS.CTL";
		private const string Section = "DataFolder";

		private static IKeyedValues UserSettings
		{
			get { return DataRegistry.CreateKeyedValueSet(DataScope.Global, "DataFolder", Environment.UserName); }
		}

		public string LastDataFolder
		{
			get { return UserSettings.GetValue(Section, "LastDataFolder") ?? string.Empty; }
			set { UserSettings.SetValue(Section, "LastDataFolder", value); }
		}

		public bool UseLastDataFolder
		{
			get { return string.Equals(UserSettings.GetValue(Section, "UseLastDataFolder"), "true", StringComparison.OrdinalIgnoreCase); }
		}

		public string GetCompanyName(string folder)
		{
			if (!ValidDataFolder(folder))
			{
				throw new DirectoryNotFoundException(string.Format("'{0}' is not a data folder.", folder));
			}

			XmlDocument document = new XmlDocument();
			document.Load(ControlFilePath(folder));
			return document.DocumentElement.GetAttribute("CompanyName");
		}

		public bool ValidDataFolder(string folder)
		{
			return !string.IsNullOrEmpty(folder) && File.Exists(ControlFilePath(folder));
		}

		public FolderType GetFolderType(string folder)
		{
			return ValidDataFolder(folder) ? FolderType.eFT_ControlFile : FolderType.eFT_Invalid;
		}

		public void GetDataFolderInformationExclusive(string folder, out string companyName, out string description, out DataFolderType folderType, bool exclusive)
		{
			companyName = GetCompanyName(folder);
			description = ControlFile(folder).DocumentElement.GetAttribute("Description");
			folderType = DataFolderType.ControlFile;
		}

		public void SetDataFolderDescription(string folder, string description)
		{
			GetCompanyName(folder);
			XmlDocument document = ControlFile(folder);
			document.DocumentElement.SetAttribute("Description", description);
			document.Save(ControlFilePath(folder));
		}

		private static XmlDocument ControlFile(string folder)
		{
			XmlDocument document = new XmlDocument();
			document.Load(ControlFilePath(folder));
			return document;
		}

		private static string ControlFilePath(string folder)
		{
			return Path.Combine(folder, ControlFileName);
		}
	}
}
