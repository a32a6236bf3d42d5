/*
 * Tests the log viewer window on a log written through the logging API. One-time setup makes a
 * company folder, opens its connections and puts the session at management scope. It then creates
 * the log table in the core database and writes two entries. The first test opens the viewer
 * through its COM wrapper, checks the rows and title, exports to a workbook and expects one
 * closing notification. The second opens the viewer from the desktop's task tree. Messages and All
 * find the grid by walking the form's control tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.ApplicationServices.UI;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;
using Sage.Desktop;
using Sage.Logging;
using Sage.Logging.UI.ComCallableWrappers;
using Sage.MINOVIO.Logging;
using Sage.UI.AppShell;
using Sage.Windows.Forms.DataMaintenanceControl;

namespace Sage.MINOVIO.LogViewerUI.Tests
{
	/// <summary>The log viewer on a log written through the logging API, opened by a COM caller and by the desktop. Runs under Xvfb.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class LogViewerWindowTests
	{
		private sealed class Notification : ITaskNotification
		{
			/// <summary>
			/// Count of TaskClosing calls; the first test expects exactly one once its form has
			/// closed.
			/// </summary>
			public int Closings;

			public void TaskClosing()
			{
				Closings++;
			}
		}

		private string _root;

		[OneTimeSetUp]
		public void WriteALog()
		{
			_root = Path.Combine(Path.GetTempPath(), "LVW" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// A plain company: no metadata in the data folder, so the viewer reads what the program ships.
			Directory.CreateDirectory(Path.Combine(_root, "Company1"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			ELNETIASession session = new ELNETIASession(Path.Combine(_root, "Company1"), "ann", "");
			// Connections are established and the session stored before the table is made and the
			// entries written, so the core connection string is available below.
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
			using (tsDbConnection core = new tsDbConnection(session.CoreConnection.ConnectionString))
			{
				core.Open();
				// The log table is created by hand in the core database with the columns the
				// viewer reads, so the two entries below have a table to go to.
				CompanyData.Call(core, "CREATE TABLE QLM_MASTER_LOG (LLOGID TEXT, LLOGTYP TEXT, LLTYPID INTEGER, LLOGSEV TEXT, LLSEVID INTEGER, LTASK TEXT, LMSG TEXT, "
					+ "LDTLS BOOLEAN, LDTLSS TEXT, LCOMPTR TEXT, LAPPL TEXT, LCR8USR TEXT, LWINUSR TEXT, LPID INTEGER, LDBID TEXT)");
			}
			Log.CreateEntry("Imported 3 rows", LogType.TRACE, LogSeverity.INFORMATION);
			Log.CreateEntry("Posting failed", LogType.TRACE, LogSeverity.ERROR);
		}

		[OneTimeTearDown]
		public void RemoveData()
		{
			Directory.Delete(_root, true);
		}

		private static List<string> Messages(MinovioLogViewerDmcForm form)
		{
			// The form must hold exactly one grid, since Single throws otherwise. Its data source
			// is a DataView with the message in LMSG.
			DataView rows = (DataView)All(form).OfType<BrowserGridSyncfusion>().Single().GridControl.DataSource;
			return rows.Cast<DataRowView>().Select(r => Convert.ToString(r["LMSG"])).ToList();
		}

		/// <summary>
		/// Depth-first walk: each control is yielded before its descendants.
		/// </summary>
		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandchild in All(child))
					yield return grandchild;
			}
		}

		[Test]
		public void TheLogViewerShowsTheRowsOfALogYouWrote_ExportsThemToMyDocuments_AndTellsItsCallerWhenItCloses()
		{
			string exports = Path.Combine(Sage.Configuration.Paths.MyDocumentsMINOVIOFolder, "Logs");
			// Workbooks already in the export folder are noted so that the one new file can be
			// told apart.
			string[] before = Directory.Exists(exports) ? Directory.GetFiles(exports) : new string[0];
			Notification notification = new Notification();
			using (MinovioLogViewerDmcWrapper viewer = new MinovioLogViewerDmcWrapper())
			{
				IModelessDialogWithNotification dialog = viewer;
				dialog.TitleBarText = "Logs of Company1";
				dialog.TaskNotification = notification;
				dialog.Show();
				// DoEvents lets the form load before it is looked up among the open forms.
				Application.DoEvents();
				MinovioLogViewerDmcForm form = Application.OpenForms.OfType<MinovioLogViewerDmcForm>().Single();

				CollectionAssert.AreEquivalent(new[] { "Imported 3 rows", "Posting failed" }, Messages(form));
				Assert.AreEqual("Logs of Company1", form.Text);

				// Clicks the toolbar item by its text; the workbook must exist once PerformClick
				// returns.
				All(form).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "Export to Excel").PerformClick();
				string[] workbooks = Directory.GetFiles(exports, "*.xlsx").Except(before).ToArray();
				Assert.AreEqual(1, workbooks.Length);
				File.Delete(workbooks[0]);
				form.Close();
			}
			// Checked after the using block, so the notification must come from closing or
			// disposing the viewer.
			Assert.AreEqual(1, notification.Closings);
		}

		[Test]
		public void TheDesktopOpensTheLogViewerFromItsCatalog()
		{
			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			try
			{
				// The viewer's node sits one level below the tree's roots, and its Tag holds the
				// task that opens it.
				TreeNode node = desktop.Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Log Viewer");
				((ITask)node.Tag).Execute();
				Application.DoEvents();
				// Last picks the most recently opened viewer form.
				MinovioLogViewerDmcForm form = Application.OpenForms.OfType<MinovioLogViewerDmcForm>().Last();

				// Opened from the desktop, the form has no border.
				Assert.AreEqual(FormBorderStyle.None, form.FormBorderStyle);
				CollectionAssert.Contains(Messages(form), "Posting failed");
			}
			finally
			{
				desktop.Close();
			}
		}
	}
}
