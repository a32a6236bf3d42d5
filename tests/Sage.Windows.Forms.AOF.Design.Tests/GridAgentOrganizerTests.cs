/*
 * Tests GridAgentOrganizer the way designer code drives it. SetUp shows a form with a data-bound
 * grid over two Amount rows, 4 and 5, and builds an organizer whose activation pipeline holds a
 * totals-row agent summing Amount, with the grid name and required columns set. Activation either
 * happens at EndInit, with Grid and workingSet assigned between BeginInit and EndInit, or, with
 * DelayActivation, waits until the host puts the grid in the working set and calls Activate.
 * Either way, the agent gets the grid and the total reads 4 + 5 = 9.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Design.Tests
{
	/// <summary>
	/// The organizer as a dialog's designer code sets it up (062, 095): its pipeline holds the grid
	/// agents, and EndInit or the host's Activate call starts them on the grid. Runs under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class GridAgentOrganizerTests
	{
		private Form _form;
		private GridDataBoundGrid _grid;
		private GridTotalsRowAgent _totals;
		private GridAgentOrganizer _organizer;

		[SetUp]
		public void SetUp()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Amount", typeof(decimal));
			table.Rows.Add(4m);
			table.Rows.Add(5m);
			_form = new Form();
			_grid = new GridDataBoundGrid { Name = "grid" };
			_form.Controls.Add(_grid);
			_grid.DataSource = table;
			_form.Show();

			_totals = new GridTotalsRowAgent();
			_totals.ColumnWiseTotalsInfo.Add("Amount", new GridColumnSummation());
			_organizer = new GridAgentOrganizer(new Container());
			_organizer.ActivationPipeline.Add(_totals);
			_organizer.GridName = "grid";
			_organizer.RequiredColumnsName = "RequiredColumns";
			_organizer.RequiredColumns.AddRange(new[] { "Amount" });
		}

		[TearDown]
		public void TearDown()
		{
			_organizer.Dispose();
			_form.Dispose();
		}

		private object Total()
		{
			// Reads the cell at row 1, column 1 of the single GridControl inside the data-bound
			// grid, where the totals agent is expected to write.
			return _grid.Controls.OfType<GridControl>().Single()[1, 1].CellValue;
		}

		[Test]
		public void EndInit_ActivatesThePipelineOnTheGrid()
		{
			WorkingSet ws = new WorkingSet();
			((ISupportInitialize)_organizer).BeginInit();
			_organizer.Grid = _grid;
			// EndInit also publishes the grid and the required columns into this working set,
			// under GridName and RequiredColumnsName.
			_organizer.workingSet = ws;
			((ISupportInitialize)_organizer).EndInit();

			Assert.AreSame(_grid, _totals.GridReference);
			Assert.AreEqual(9m, Total());
			Assert.AreSame(_grid, ws.GetValue("grid"));
			CollectionAssert.AreEqual(new[] { "Amount" }, (StringCollection)ws.GetValue("RequiredColumns"));
		}

		[Test]
		public void DelayedActivation_WaitsForTheHostAndFindsTheGridInTheWorkingSet()
		{
			WorkingSet ws = new WorkingSet();
			_organizer.DelayActivation = true;
			_organizer.workingSet = ws;
			((ISupportInitialize)_organizer).EndInit();
			// With DelayActivation, EndInit leaves the agent without a grid.
			Assert.IsNull(_totals.GridReference);

			// Stored under GridName, the key Activate uses to find the grid.
			ws.SetValue(_organizer.GridName, _grid);
			_organizer.Activate();

			Assert.AreEqual(9m, Total());
		}
	}
}
