using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Sage.Configuration;

namespace Sage.Business.ELNETIA.SetupCentral
{
	/// <summary>
	/// Setup Central's configuration: its tasks (SetupCentralTasks.xml in the supporting files
	/// folder, one Task element with an ID each, in order) and, in the current data folder's
	/// settings, the setup state and each task's state.
	/// </summary>
	public class ConfigurationService
	{
		private const string SetupTasksSection = "SetupTasks";

		private readonly DatabaseFolderSettings _dataFolderSettings = new DatabaseFolderSettings();

		public static string SetupCentralSupportingFilesFolder
		{
			get { return Paths.SharedFolderItem("SetupCentral"); }
		}

		public DatabaseFolderSettings DataFolderSettings
		{
			get { return _dataFolderSettings; }
		}

		/// <summary>The industry chosen for the data folder (GeneralSettings/Industry).</summary>
		public Industry Industry
		{
			get { return new Industry(_dataFolderSettings.DataStore.GetValue("GeneralSettings", "Industry")); }
		}

		public SetupState SetupCentralState
		{
			get { return _dataFolderSettings.SetupState; }
			set { _dataFolderSettings.SetupState = value; }
		}

		/// <summary>The IDs of the setup tasks, in order.</summary>
		public string[] SetupTasks
		{
			get
			{
				List<string> ids = new List<string>();
				foreach (XmlElement task in Tasks())
				{
					ids.Add(task.GetAttribute("ID"));
				}
				return ids.ToArray();
			}
		}

		/// <summary>The task's configuration, or null when there is no such task.</summary>
		public XmlNode GetTaskConfiguration(string taskID)
		{
			foreach (XmlElement task in Tasks())
			{
				if (task.GetAttribute("ID") == taskID)
				{
					return task;
				}
			}
			return null;
		}

		public SetupTaskState GetSetupTaskState(string taskID)
		{
			string value = _dataFolderSettings.DataStore.GetValue(SetupTasksSection, taskID);
			return value == null ? SetupTaskState.NotStarted : (SetupTaskState)Enum.Parse(typeof(SetupTaskState), value);
		}

		public void SetSetupTaskState(string taskID, SetupTaskState state)
		{
			_dataFolderSettings.DataStore.SetValue(SetupTasksSection, taskID, state);
		}

		/// <summary>Whether every task before this one is completed.</summary>
		public bool AllPriorTasksAreComplete(string taskID)
		{
			foreach (string id in SetupTasks)
			{
				if (id == taskID)
				{
					return true;
				}
				if (GetSetupTaskState(id) != SetupTaskState.Completed)
				{
					return false;
				}
			}
			return true;
		}

		private static XmlNodeList Tasks()
		{
			XmlDocument document = new XmlDocument();
			string path = Path.Combine(SetupCentralSupportingFilesFolder, "SetupCentralTasks.xml");
			if (File.Exists(path))
			{
				document.Load(path);
			}
			else
			{
				document.LoadXml("<SetupTasks/>");
			}
			return document.SelectNodes("//Task");
		}
	}
}
