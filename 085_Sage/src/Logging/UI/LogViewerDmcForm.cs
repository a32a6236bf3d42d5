using System;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.UI.AppShell;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.DataMaintenanceControl;
using Sage.Windows.Forms.EntityActions;

namespace Sage.Logging.UI {
	/// <summary>
	/// The log viewer: the data maintenance control on the "Logs" view of the metadata (the rows of
	/// the log table), with an export to a spreadsheet whose settings the derived form supplies.
	/// </summary>
	[System.CLSCompliant(false)]
	public class LogViewerDmcForm : Form {
		public const string LogsDataMaintenanceName = "Logs";

		private readonly IAppShell _appShell;
		private readonly TaskSession _taskSession = new TaskSession();
		private readonly DataMaintenanceControlFrameSyncfusion _dmc;

		public LogViewerDmcForm(IAppShell appShell) {
			_appShell = appShell;
			Text = "Logs";
			Width = 900;
			Height = 600;
			_dmc = new DataMaintenanceControlFrameSyncfusion {
				Dock = DockStyle.Fill,
				DataMaintenanceName = LogsDataMaintenanceName,
				FilterConnectionType = DataMaintenanceControlFrameSyncfusion.ConnectionType.CoreConnection,
				MetaDataSource = DataMaintenanceControlFrameSyncfusion.ConnectionType.UseEntityConnectionType,
				// The log table is in the core database, as the view's entity operation says.
				DataConnectionType = DataMaintenanceControlFrameSyncfusion.ConnectionType.UseEntityConnectionType
			};
			_dmc.RequiredInformationToInitializeDMC += OnRequiredInformationToInitializeDMC;
			_dmc.RequestInformationForAgents += OnRequestInformationForAgents;
			Controls.Add(_dmc);
		}

		/// <summary>Raised when the control loads a view; the handler supplies the metadata loader and formatter.</summary>
		public event EventHandler<DMCInitializationEventArgs> DmcInitialization;

		/// <summary>Raised when the grid's export is set up; the handler sets where exports go.</summary>
		public event EventHandler<ExportEventArgs> ExportSettings;

		public string TitleBarText {
			get { return Text; }
			set { Text = value; }
		}

		protected IAppShell AppShell {
			get { return _appShell; }
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// The control reads the process's session; a viewer opened from the desktop or by a COM caller
			// makes it as the other parts do (from the last data folder) when none is open yet.
			ELNETIASessionFactory.GetELNETIASession();
			_dmc.InitializeDMC();
		}

		private void OnRequiredInformationToInitializeDMC(object sender, DMCInitializationEventArgs e) {
			e.TaskSession = _taskSession;
			if (DmcInitialization != null) {
				DmcInitialization(this, e);
			}
		}

		private void OnRequestInformationForAgents(object sender, SelectionGridAgentInfoEventArgs e) {
			ExportEventArgs export = new ExportEventArgs();
			if (ExportSettings != null) {
				ExportSettings(this, export);
			}
			e.GridAgentCollection.Add(new GridExportToExcelAgentSyncfusion { Settings = export.ExportInformation });
		}
	}
}
