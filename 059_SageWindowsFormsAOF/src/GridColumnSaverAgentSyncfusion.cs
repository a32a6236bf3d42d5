using System;
using System.IO;
using System.Xml.Serialization;
using Sage.AOF;
using Sage.Messaging;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Keeps the user's column layout of the grid (order, widths, hidden columns) between sessions
	/// in the settings coordinator held in the working set under the SettingsCoordinator key, as the
	/// setting named InstanceName. On activation the saved layout is applied; when the coordinator
	/// saves, the layout as it stands is stored; the Constants.RaiseSaveforSettingsCoordinator
	/// message makes the coordinator save.
	/// </summary>
	public class GridColumnSaverAgentSyncfusion : GridAgentBaseSyncfusion
	{
		private SettingsCoordinator _coordinator;
		private MessageTargetDispatcher _dispatcher;

		/// <summary>Working-set key of the SettingsCoordinator.</summary>
		public string SettingsCoordinator { get; set; }

		protected override void OnActivate()
		{
			_coordinator = workingSet.GetValue(SettingsCoordinator) as SettingsCoordinator;
			if (_coordinator == null)
				return;
			string saved = _coordinator.GetSetting(InstanceName);
			if (!string.IsNullOrEmpty(saved))
			{
				try
				{
					GridUtility.ApplyGridState(GridReference, (GridState)Serializer.Deserialize(new StringReader(saved)));
				}
				catch (InvalidOperationException)
				{
					// A layout that can't be read is left; the grid keeps its designed one.
				}
			}
			_coordinator.Saving += OnSaving;
			_dispatcher = new MessageTargetDispatcher(workingSet.MessageBoard());
			_dispatcher.RegisterMessageTargetDelegate(Sage.AOF.Constants.RaiseSaveforSettingsCoordinator, this, "OnRaiseSave");
		}

		private static XmlSerializer Serializer
		{
			get { return new XmlSerializer(typeof(GridState)); }
		}

		private void OnSaving(object sender, EventArgs e)
		{
			StringWriter text = new StringWriter();
			Serializer.Serialize(text, GridUtility.GetGridState(GridReference));
			_coordinator.SetSetting(InstanceName, text.ToString());
		}

		private string OnRaiseSave(string messageTypeDescriptor, object argument)
		{
			_coordinator.SaveSettings();
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_coordinator != null)
					_coordinator.Saving -= OnSaving;
				if (_dispatcher != null)
				{
					_dispatcher.UnRegisterAll();
					_dispatcher = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
