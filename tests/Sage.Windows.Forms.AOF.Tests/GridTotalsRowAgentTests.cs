/*
 * Each test binds a three-row Invoices table directly to a grid on a shown form. It then activates
 * a totals agent that has a GridColumnSummation for one named column. The agent places a
 * GridControl among the grid's child controls, whose row 1 holds each column's total at the grid's
 * own column index. The Amount values 1.50 + 2.00 + 3.25 give the 6.75 expected before any edit.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Tests
{
	/// <summary>
	/// The totals row under a data-bound grid, as a form places and activates the agent.
	/// Runs under Xvfb (the grid is a real control on a shown form).
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class GridTotalsRowAgentTests
	{
		private Form _form;
		private GridDataBoundGrid _grid;
		private DataTable _table;

		[SetUp]
		public void SetUp()
		{
			_table = new DataTable("Invoices");
			_table.Columns.Add("Vendor", typeof(string));
			_table.Columns.Add("Amount", typeof(decimal));
			_table.Rows.Add("A", 1.50m);
			_table.Rows.Add("B", 2.00m);
			_table.Rows.Add("C", 3.25m);

			_form = new Form();
			_grid = new GridDataBoundGrid();
			_grid.Dock = DockStyle.Fill;
			_form.Controls.Add(_grid);
			_grid.DataSource = _table;
			_form.Show();
			Application.DoEvents();
		}

		[TearDown]
		public void TearDown()
		{
			_form.Dispose();
		}

		private GridTotalsRowAgent Activate(string column)
		{
			GridTotalsRowAgent agent = new GridTotalsRowAgent();
			agent.GridReference = _grid;
			// ColumnWiseTotalsInfo maps a column name to its calculation; columns left out of it
			// get no total.
			agent.ColumnWiseTotalsInfo.Add(column, new GridColumnSummation());
			agent.Activate(new TaskSession());
			return agent;
		}

		private object Total(string column)
		{
			GridControl totals = _grid.Controls.OfType<GridControl>().Single();
			// Reads the totals cell at the grid's own column index, so a total lines up under its
			// column.
			return totals[1, GridUtility.GetColumnIndex(_grid, column)].CellValue;
		}

		[Test]
		public void Activated_TotalsTheMappedColumnInARowUnderTheGrid()
		{
			Activate("Amount");

			Assert.AreEqual(6.75m, Total("Amount"));
			Assert.That(Total("Vendor"), Is.Null.Or.EqualTo(string.Empty), "a column without a calculation keeps an empty total");
		}

		[Test]
		public void ColumnThatDoesNotParse_TotalsZero()
		{
			Activate("Vendor");

			// None of the Vendor strings parse as numbers, so the summation comes to 0.
			Assert.AreEqual(0m, Total("Vendor"));
		}

		[Test]
		public void EditedCell_RecalculatesItsColumn()
		{
			Activate("Amount");

			// Grid row 2 is B (2.00); setting it to 10 gives 1.50 + 10 + 3.25 = 14.75.
			_grid.Model[2, GridUtility.GetColumnIndex(_grid, "Amount")].CellValue = 10m;

			Assert.AreEqual(14.75m, Total("Amount"));
		}

		[Test]
		public void CalculationAddedAfterActivation_TotalsItsColumnOnTheNextEdit()
		{
			GridTotalsRowAgent agent = Activate("Vendor");
			// The calculation is added after activation and only takes effect at the next edit,
			// which gives the same 14.75.
			agent.ColumnWiseTotalsInfo.Add("Amount", new GridColumnSummation());

			_grid.Model[2, GridUtility.GetColumnIndex(_grid, "Amount")].CellValue = 10m;

			Assert.AreEqual(14.75m, Total("Amount"));
		}

		[Test]
		public void EmptyGrid_GetsNoTotalsRow()
		{
			// With no rows the agent adds no totals control at all.
			_table.Rows.Clear();
			Activate("Amount");

			Assert.IsFalse(_grid.Controls.OfType<GridControl>().Any());
		}

		[Test]
		public void GridUtility_MapsNamesAndIndexesBothWays()
		{
			int index = GridUtility.GetColumnIndex(_grid, "Amount");

			// Vendor is column 1 and Amount column 2 in this grid.
			Assert.AreEqual(2, index);
			Assert.AreEqual("Amount", GridUtility.GetColumnName(_grid, index));
			Assert.AreSame(_table, GridUtility.GetDataTableFromDataSource(_grid));
		}
	}
}
