using System;
using System.IO;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// The settings of the current session's data folder: its setup state and whether its setup
	/// wizard is used, kept in the folder's configuration folder.
	/// </summary>
	public class DatabaseFolderSettings
	{
		private const string GeneralSettings = "GeneralSettings";

		private readonly string _dataFolder;

		public DatabaseFolderSettings()
		{
			_dataFolder = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolder;
		}

		public string DataFolderConfigFolder
		{
			get { return Path.Combine(_dataFolder, "Configuration"); }
		}

		public DataFolderStore DataStore
		{
			get { return new DataFolderStore(Path.Combine(DataFolderConfigFolder, "DataFolderSettings.xml")); }
		}

		/// <summary>New until the folder's setup says otherwise.</summary>
		public SetupState SetupState
		{
			get
			{
				string value = DataStore.GetValue(GeneralSettings, "SetupState");
				return value == null ? SetupState.New : (SetupState)Enum.Parse(typeof(SetupState), value);
			}
			set { DataStore.SetValue(GeneralSettings, "SetupState", value); }
		}

		/// <summary>Whether the folder is still being set up, not yet in production.</summary>
		public bool SetupMode
		{
			get { return SetupState != SetupState.Production; }
		}

		public bool UseSetupWizard
		{
			get { return DataStore.GetValue(GeneralSettings, "UseSetupWizard") == null || DataStore.GetBooleanValue(GeneralSettings, "UseSetupWizard"); }
			set { DataStore.SetValue(GeneralSettings, "UseSetupWizard", value); }
		}
	}
}
