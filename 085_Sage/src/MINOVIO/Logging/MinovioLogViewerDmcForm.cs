/*
 * Customizes the log viewer form for MINOVIO through event handlers subscribed in the constructor:
 * DMC initialization receives one metadata loader and formatter per form, export is pointed at a
 * Logs folder, and closing reports to any assigned task notification.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Sage.ApplicationServices.UI;
using Sage.Business.ELNETIA;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Logging.UI;
using Sage.UI.AppShell;
using Sage.Windows.Forms.DataMaintenanceControl;
using Sage.Windows.Forms.EntityActions;

namespace Sage.MINOVIO.Logging {
	[System.CLSCompliant(false)]
	public class MinovioLogViewerDmcForm : LogViewerDmcForm {
		public MinovioLogViewerDmcForm(IAppShell appShell) : base(appShell) {
			_metaDataLoader = new MetaDataLoader();
			_formattingService = new FormattingService();
			DmcInitialization += MinovioLogViewerDmcForm_DmcInitialization;
			ExportSettings += MinovioLogViewerDmcForm_ExportData;
			FormClosed += MinovioLogViewerDmcForm_FormClosed;
		}

		private MetaDataLoader _metaDataLoader;
		private FormattingService _formattingService;
		/// <summary>
		/// Null until a caller assigns one; the close handler then skips notification.
		/// </summary>
		private ITaskNotification _taskNotification;

		public ITaskNotification TaskNotification {
			get { return _taskNotification; }
			set { _taskNotification = value; }
		}

		private void MinovioLogViewerDmcForm_DmcInitialization(object sender, DMCInitializationEventArgs e) {
			// The same instances are handed over on every initialization of the control for this
			// form.
			e.MetaDataLoaderInstance = _metaDataLoader;
			e.StringFormatter = _formattingService;
		}

		private void MinovioLogViewerDmcForm_ExportData(object sender, ExportEventArgs e) {
			string path = Path.Combine(Paths.MyDocumentsMINOVIOFolder, "Logs");
			// Created when missing so export finds the folder; the result is also opened in Excel.
			if (!Directory.Exists(path)) {
				Directory.CreateDirectory(path);
			}
			e.ExportInformation.ExportFolder = path;
			e.ExportInformation.OpenInExcel = true;
		}
		
		private void MinovioLogViewerDmcForm_FormClosed(object sender, FormClosedEventArgs e) {
			if (_taskNotification != null) {
				_taskNotification.TaskClosing();
			}
		}
	}
}
