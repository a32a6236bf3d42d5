/*
 * Creates an empty four-column table in a temporary folder through the Psql client, then sites a
 * data-bound grid and a grid binder, pointed at that grid, on a design surface. It invokes the
 * binder designer's first verb, which opens a modal dialog. A timer started beforehand polls the
 * open forms, fills in the dialog once it appears and clicks OK, so control returns to the test.
 * The assertions then check the columns, cell types and validation the binder built from the
 * query, and the DBMS it kept.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Pervasive.Data.SqlClient;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Design.Tests
{
	/// <summary>
	/// The designer verb "Configure Grid..." on a grid binder sited on a design surface: the dialog
	/// connects to a company database (the Pervasive stand-in) and the grid gets one bound column
	/// per selected field of the query. Runs under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class GridBinderTests
	{
		[Test]
		public void ConfigureGridVerb_BindsTheGridToTheQueryColumns()
		{
			// A new GUID in the folder name keeps each run's database apart, and the DBQ value in
			// the connection string points the connection at that folder.
			string folder = Path.Combine(Path.GetTempPath(), "binder" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			using (PsqlConnection connection = new PsqlConnection("DBQ=" + folder))
			{
				connection.Open();
				PsqlCommand create = (PsqlCommand)connection.CreateCommand();
				// The table has four columns, but the query set in the dialog selects three, so
				// NOTES must not turn into a grid column.
				create.CommandText = "CREATE TABLE APVEN (VENDOR TEXT, VNAME TEXT, YTDPAID INTEGER, NOTES TEXT)";
				create.ExecuteNonQuery();
			}

			DesignSurface surface = new DesignSurface();
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			GridDataBoundGrid grid = new GridDataBoundGrid();
			host.Container.Add(grid, "vendorGrid");
			GridBinder binder = new GridBinder(false);
			host.Container.Add(binder, "binder");
			binder.GridControl = grid;

			// verb.Invoke does not return until the dialog closes, so the dialog has to be driven
			// from Tick events on this STA thread's message loop, checked every 50 ms.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				BinderForm form = Application.OpenForms.OfType<BinderForm>().FirstOrDefault();
				// Until the dialog is open the handler does nothing; stopping the timer first
				// means the dialog is filled and confirmed only once.
				if (form == null) return;
				timer.Stop();
				// The text boxes are picked by position in the dialog's Controls collection, so
				// index 2 (the folder) and index 5 (the query) depend on the dialog's control
				// order.
				TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
				form.Controls.OfType<ComboBox>().Single().SelectedItem = "Solvinor";
				boxes[2].Text = folder;
				boxes[5].Text = "SELECT VENDOR, VNAME, YTDPAID FROM APVEN";
				form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
			};
			timer.Start();
			DesignerVerb verb = ((GridBinderDesigner)host.GetDesigner(binder)).Verbs[0];
			Assert.AreEqual("Configure Grid...", verb.Text);
			verb.Invoke();

			CollectionAssert.AreEqual(new[] { "VENDOR", "VNAME", "YTDPAID" }, grid.GridBoundColumns.Cast<GridBoundColumn>().Select(c => c.MappingName).ToArray());
			Assert.AreEqual("TextBox", grid.GridBoundColumns[0].StyleInfo.CellType);
			// YTDPAID is the third selected field and the INTEGER column, so only it is expected
			// to require a number.
			Assert.IsTrue(grid.GridBoundColumns[2].StyleInfo.ValidateValue.NumberRequired);
			Assert.AreEqual("Solvinor", binder.DBMS);
			// The surface is disposed before the folder is deleted.
			surface.Dispose();
			Directory.Delete(folder, true);
		}
	}
}
