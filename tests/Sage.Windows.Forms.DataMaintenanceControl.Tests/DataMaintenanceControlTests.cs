/*
 * Once per fixture, builds a company folder and a metadata copy under a temporary root, points
 * SAGE_DATA_FOLDER at it, and opens a session stored in the working set. It also runs the filter
 * script on the core connection and creates the vendor and invoice tables in the company data
 * folder. Before each test the three vendors are restored, and a new control for "Vendors" is
 * hosted on a shown form and initialised, because the save test renames one vendor and deletes
 * another. Helpers walk the control tree to find parts, read grid columns through the bound
 * DataView and run SQL over the company connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.DataMaintenanceControl.Tests
{
	/// <summary>
	/// The data-maintenance control on the shipped sample configuration ("Vendors", drilling down to
	/// "VendorInvoices") over a company's vendors and invoices, hosted on a form as a window does.
	/// Runs under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class DataMaintenanceControlTests
	{
		private string _root;
		private ELNETIASession _session;
		private Form _form;
		private DataMaintenanceControlFrameSyncfusion _dmc;

		[OneTimeSetUp]
		public void MakeCompany()
		{
			_root = Path.Combine(Path.GetTempPath(), "SDM" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(_root, "Company1");
			Directory.CreateDirectory(company);
			Directory.CreateDirectory(Path.Combine(_root, "metadata"));
			foreach (string file in Directory.GetFiles(Path.Combine(TestContext.CurrentContext.TestDirectory, "metadata")))
				File.Copy(file, Path.Combine(_root, "metadata", Path.GetFileName(file)));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, _session, WorkingSetScope.Management);
			// The script is split on ';', and Sql keeps only the pieces containing CREATE, INSERT
			// or DELETE, so blank or comment-only pieces between statements are dropped.
			Sql(_session.CoreConnection.ConnectionString, File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "SampleFilters.sql")).Split(';'));
			Sql(_session.CompanyDataFolderConnection.ConnectionString,
				"CREATE TABLE APVEN (VENDOR TEXT PRIMARY KEY, VNAME TEXT, YTDPAID NUMERIC)",
				"CREATE TABLE APINV (INVOICE TEXT PRIMARY KEY, VENDOR TEXT, AMOUNT NUMERIC)",
				"INSERT INTO APINV VALUES ('A-100', '10-1', 120), ('B-200', '2-7', 40), ('B-201', '2-7', 15)");
			// Saved filter settings for "Vendors" are removed before and after the fixture, so a
			// previous run's chosen filter cannot change which rows show.
			RemoveFilterSettings();
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_root, true);
			RemoveFilterSettings();
		}

		[SetUp]
		public void ShowVendors()
		{
			// APVEN is emptied and refilled before every test, so each starts from the same three
			// vendors.
			Sql(_session.CompanyDataFolderConnection.ConnectionString, "DELETE FROM APVEN",
				"INSERT INTO APVEN VALUES ('10-1', 'Acme Supply', 250), ('2-7', 'Birch Lumber', 40), ('3-0', 'Cole Paving', 900)");
			_form = new Form { Width = 800, Height = 500 };
			_dmc = new DataMaintenanceControlFrameSyncfusion { Dock = DockStyle.Fill, DataMaintenanceName = "Vendors" };
			_dmc.FilterConnectionType = DataMaintenanceControlFrameSyncfusion.ConnectionType.CoreConnection;
			_dmc.MetaDataSource = DataMaintenanceControlFrameSyncfusion.ConnectionType.UseEntityConnectionType;
			TaskSession task = new TaskSession();
			_dmc.RequiredInformationToInitializeDMC += (s, e) => e.TaskSession = task;
			_form.Controls.Add(_dmc);
			_form.Show();
			// InitializeDMC must return true; the handler above hands it the task session it
			// requests.
			Assert.IsTrue(_dmc.InitializeDMC());
			Application.DoEvents();
		}

		[TearDown]
		public void CloseForm()
		{
			_form.Dispose();
		}

		[Test]
		public void InitializeDMC_ShowsTheActionsTheFilterAndTheRows()
		{
			CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Birch Lumber", "Cole Paving" }, Column("VNAME"));
			CollectionAssert.IsSubsetOf(new[] { "Delete", "Invoices" }, All(_dmc).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToArray());
			Assert.IsNotNull(_dmc.TheFilterAndSearchControl.FilterSelector);
		}

		[Test]
		public void DrillDown_OpensTheInvoicesOfTheRow_AndTheBreadcrumbLeadsBack()
		{
			// Vendor "2-7" owns invoices B-200 and B-201, which the drill-down must show and
			// nothing else.
			Select("2-7");
			Tool("Invoices").PerformClick();
			Application.DoEvents();
			CollectionAssert.AreEquivalent(new[] { "B-200", "B-201" }, Column("INVOICE"));
			Assert.IsNull(_dmc.TheFilterAndSearchControl, "the invoices have no filter bar");

			LinkLabel[] crumbs = All(_dmc).OfType<SingleBreadCrumbControl>().Where(c => c.Visible).Select(c => c.LinkControl).ToArray();
			Assert.AreEqual(2, crumbs.Length);
			StringAssert.Contains("2-7", crumbs[1].Text);
			// LinkLabel raises LinkClicked only through its protected OnLinkClicked, so it is
			// invoked by reflection with the first crumb's first link, or a new link when it has
			// none.
			typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(crumbs[0], new object[] { new LinkLabelLinkClickedEventArgs(crumbs[0].Links.Count > 0 ? crumbs[0].Links[0] : new LinkLabel.Link()) });
			Application.DoEvents();
			CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Birch Lumber", "Cole Paving" }, Column("VNAME"));
			Assert.IsTrue(_dmc.TheFilterAndSearchControl.Visible, "the vendors' filter bar is back");
		}

		[Test]
		public void ACellTypedIntoTheGrid_ReachesTheCompanyTableWhenTheControlSaves()
		{
			// In the active window the user refreshes the grid (a new grid takes the old one's place), clicks
			// Acme's name, types a new one (F2, select all, type, Enter), then clicks another vendor and
			// deletes it (Ctrl+D, an action's accelerator), which saves the grid's changes.
			UserInput.Activate(_form);
			Tool("Refresh").PerformClick();
			// Grid rows start at 1 while the DataView list starts at 0, hence the + 1.
			UserInput.Click(Grid(), Column("VENDOR").IndexOf("10-1") + 1, "VNAME");
			UserInput.Keys(_form, "F2", "ctrl+a");
			UserInput.Type(_form, "Acme Renamed");
			UserInput.Keys(_form, "Return");
			UserInput.Click(Grid(), Column("VENDOR").IndexOf("3-0") + 1, "VENDOR");
			UserInput.Keys(_form, "ctrl+d");
			// After Ctrl+D the current cell must still be on a data row between 1 and RowCount.
			Assert.That(Grid().CurrentCell.RowIndex, Is.InRange(1, Grid().Model.RowCount), "Ctrl+D starts no edit of the row it deletes");

			DataTable saved = Query("SELECT VENDOR, VNAME FROM APVEN ORDER BY VENDOR");
			// ORDER BY on the text column puts "10-1" before "2-7"; "3-0" is gone after the
			// delete, and row 0 holds the renamed Acme.
			CollectionAssert.AreEqual(new[] { "10-1", "2-7" }, saved.Rows.Cast<DataRow>().Select(r => r["VENDOR"]).ToArray());
			Assert.AreEqual("Acme Renamed", saved.Rows[0]["VNAME"]);
		}

		private GridDataBoundGrid Grid()
		{
			// Looked up fresh on every call because Refresh replaces the grid; Single throws if no
			// browser grid, or more than one, is present.
			return All(_dmc).OfType<BrowserGridSyncfusion>().Single().GridControl;
		}

		private List<string> Column(string name)
		{
			DataView view = (DataView)Grid().DataSource;
			// Enumerating the DataView follows its current sort and filter, so list index i
			// matches grid row i + 1.
			return view.Cast<DataRowView>().Select(r => Convert.ToString(r[name])).ToList();
		}

		private void Select(string vendor)
		{
			GridDataBoundGrid grid = Grid();
			grid.Selections.Clear();
			grid.Selections.SelectRange(GridRangeInfo.Row(Column("VENDOR").IndexOf(vendor) + 1), true);
		}

		private ToolStripItem Tool(string text)
		{
			// First throws if no tool strip item has exactly this text.
			return All(_dmc).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text);
		}

		private static IEnumerable<Control> All(Control parent)
		{
			// Depth-first: each control is yielded before its own descendants.
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandchild in All(child))
					yield return grandchild;
			}
		}

		private static void RemoveFilterSettings()
		{
			string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings", "Vendors");
			if (Directory.Exists(settings))
				Directory.Delete(settings, true);
		}

		private DataTable Query(string sql)
		{
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				DbCommand command = connection.CreateCommand();
				command.CommandText = sql;
				DataTable table = new DataTable();
				// Load reads every row into the table before the using block disposes the
				// connection.
				table.Load(command.ExecuteReader());
				return table;
			}
		}

		private static void Sql(string connectionString, params string[] texts)
		{
			using (tsDbConnection connection = new tsDbConnection(connectionString))
			{
				connection.Open();
				foreach (string text in texts.Where(t => t.Contains("CREATE") || t.Contains("INSERT") || t.Contains("DELETE")))
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
