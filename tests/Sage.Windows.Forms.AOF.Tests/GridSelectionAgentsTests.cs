/*
 * Each test binds a three-row Attachments table to a grid through a DataView sorted by Name. Grid
 * rows 1 to 3 therefore hold a.txt, b.txt and c.txt, while table row 0 is c.txt. Setup also
 * creates a temporary export folder, which teardown deletes. Export tests activate the Excel agent
 * on a TaskSession, send it a message through the session's message board, and read the single
 * written workbook back with the Open XML SDK. The remaining tests cover the GridUtility lookups,
 * the context menu the facilities agent builds per selection state and column, and its default
 * configuration message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using NUnit.Framework;
using Sage.AOF;
using Sage.Messaging;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Tests
{
	/// <summary>
	/// Selection helpers, the Excel export agent and the facilities agent on a grid shown on a
	/// form (runs under Xvfb).
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class GridSelectionAgentsTests
	{
		private Form _form;
		private GridDataBoundGrid _grid;
		private DataTable _table;
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			_table = new DataTable("Attachments");
			_table.Columns.Add("Name", typeof(string));
			_table.Columns.Add("Size", typeof(int));
			_table.Rows.Add("c.txt", 3);
			_table.Rows.Add("a.txt", 1);
			_table.Rows.Add("b.txt", 2);

			_form = new Form();
			_grid = new GridDataBoundGrid { Name = "gridAttachments", Dock = DockStyle.Fill };
			_grid.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Multiple;
			_form.Controls.Add(_grid);
			_grid.DataSource = new DataView(_table, null, "Name", DataViewRowState.CurrentRows);
			_form.Show();
			Application.DoEvents();
			_grid.Selections.Clear();
			_folder = Path.Combine(Path.GetTempPath(), "GridExportTests_" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
		}

		[TearDown]
		public void TearDown()
		{
			_form.Dispose();
			Directory.Delete(_folder, true);
		}

		[Test]
		public void SelectionHelpersReturnTheSelectedRowsInGridOrder()
		{
			// Sorted by name: row 1 a.txt, row 2 b.txt, row 3 c.txt.
			_grid.Selections.SelectRange(GridRangeInfo.Row(3), true);
			// Rows are selected in the order 3 then 1, yet the helpers return them in grid order
			// 1, 3.
			_grid.Selections.SelectRange(GridRangeInfo.Row(1), true);

			CollectionAssert.AreEqual(new[] { 1, 3 }, GridUtility.GetSelectedRows(_grid));
			CollectionAssert.AreEqual(new[] { "a.txt", "c.txt" }, GridUtility.GetSelectedDataRowCollection(_grid).Select(r => (string)r["Name"]));
			Assert.AreEqual("a.txt", GridUtility.GetSelectedDataRowInfo(_grid, 1, 0).Row["Name"]);
			Assert.AreEqual(1, GridUtility.GetSelectedRow(_grid));

			GridUtility.UnselectAllRows(_grid);
			// GetSelectedRow returns -1 when no row is selected.
			Assert.AreEqual(-1, GridUtility.GetSelectedRow(_grid));
			GridUtility.SelectAllRows(_grid);
			CollectionAssert.AreEqual(new[] { 1, 2, 3 }, GridUtility.GetRowNumbersForAnySelection(_grid));
		}

		[Test]
		public void RowIndexAndDataRowFollowTheSortedView()
		{
			DataRow c = _table.Rows[0];
			// Table row 0 (c.txt) sits at grid row 3. Index 4 lies past the last row and gives
			// null, and a detached new row gives -1.
			Assert.AreEqual(3, GridUtility.GetRowIndexFromDataRow(_grid, c));
			Assert.AreSame(c, GridUtility.GetDataRowFromRowIndex(_grid, 3));
			Assert.IsNull(GridUtility.GetDataRowFromRowIndex(_grid, 4));

			DataRow other = _table.NewRow();
			Assert.AreEqual(-1, GridUtility.GetRowIndexFromDataRow(_grid, other));

			GridUtility.SelectAllRows(_grid);
			// SelectSingleRow replaces the whole selection and moves the current cell to that row.
			GridUtility.SelectSingleRow(_grid, 2);
			CollectionAssert.AreEqual(new[] { 2 }, GridUtility.GetSelectedRows(_grid));
			Assert.AreEqual(2, _grid.CurrentCell.RowIndex);
		}

		private GridExportToExcelAgentSyncfusion ActivateExport(TaskSession session)
		{
			GridExportToExcelAgentSyncfusion agent = new GridExportToExcelAgentSyncfusion();
			// Writing to the test folder with OpenInExcel off keeps the export to a file and
			// nothing more.
			agent.Settings.ExportFolder = _folder;
			agent.Settings.OpenInExcel = false;
			agent.GridReference = _grid;
			agent.Activate(session);
			return agent;
		}

		private List<string[]> ReadSheet()
		{
			// The file name starts with the grid's name, and Single requires that exactly one
			// workbook was written.
			string file = Directory.GetFiles(_folder, "gridAttachments_*.xlsx").Single();
			using (SpreadsheetDocument document = SpreadsheetDocument.Open(file, false))
			{
				SheetData data = document.WorkbookPart.WorksheetParts.Single().Worksheet.GetFirstChild<SheetData>();
				return data.Elements<Row>().Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToArray()).ToList();
			}
		}

		[Test]
		public void ExportAllMessageWritesEveryGridRowUnderItsHeaders()
		{
			TaskSession session = new TaskSession();
			using (ActivateExport(session))
			{
				// The message is sent inside the using block, while the agent is still active.
				session.MessageBoard().SendMessage(new MessageTypeDescriptor("ExporttoExcelAll").Xml, this);
			}

			List<string[]> rows = ReadSheet();
			CollectionAssert.AreEqual(new[] { "Name", "Size" }, rows[0]);
			CollectionAssert.AreEqual(new[] { "a.txt", "1" }, rows[1]);
			CollectionAssert.AreEqual(new[] { "c.txt", "3" }, rows[3]);
			// One header row plus three data rows, with rows sorted by name as in the grid.
			Assert.AreEqual(4, rows.Count);
		}

		[Test]
		public void ExportSelectionWritesOnlyTheSelectedRowsAndAHiddenColumnStaysOut()
		{
			// Size is hidden and only grid row 2 (b.txt) is selected, so the sheet has a header
			// and one data row, each with a single cell.
			_grid.Cols.Hidden[GridUtility.GetColumnIndex(_grid, "Size")] = true;
			_grid.Selections.SelectRange(GridRangeInfo.Row(2), true);
			TaskSession session = new TaskSession();
			using (ActivateExport(session))
			{
				session.MessageBoard().SendMessage(new MessageTypeDescriptor("ExporttoExcelSelection").Xml, this);
			}

			List<string[]> rows = ReadSheet();
			Assert.AreEqual(2, rows.Count);
			CollectionAssert.AreEqual(new[] { "b.txt" }, rows[1]);
		}

		[Test]
		public void DisposedExportAgentNoLongerAnswers()
		{
			TaskSession session = new TaskSession();
			// The agent is disposed before the message is sent, so the folder must stay empty.
			ActivateExport(session).Dispose();
			session.MessageBoard().SendMessage(new MessageTypeDescriptor("ExporttoExcelAll").Xml, this);
			Assert.IsEmpty(Directory.GetFiles(_folder));
		}

		[Test]
		public void FacilitiesOfferTheEntriesOfTheSelectionStateAndHideControlledColumns()
		{
			TaskSession session = new TaskSession();
			session.SetValue("ControlColumns", new StringCollection { "Size" });
			using (GridFacilitiesAgent facilities = new GridFacilitiesAgent { ControlColumns = "ControlColumns", GridReference = _grid })
			{
				facilities.Activate(session);
				// Activation registers the agent in the session under the GridConfiguration key
				// formatted with the grid's name, and hides every column listed under
				// ControlColumns.
				Assert.AreSame(facilities, session.GetValue(string.Format(Constants.GridConfiguration, "gridAttachments")));
				Assert.IsTrue(_grid.Cols.Hidden[GridUtility.GetColumnIndex(_grid, "Size")]);

				MenuItem open = new MenuItem("Open");
				MenuItem delete = new MenuItem("Delete");
				MenuItem rename = new MenuItem("Rename");
				// Open goes in the menus for single and multiple rows, Delete goes under an "Edit"
				// submenu for multiple rows, and Rename appears only for column Name. Open is
				// disabled for multiple rows only.
				facilities.AddToMenu(GridSelectionState.SingleRow, open, false, null);
				facilities.AddToMenu(GridSelectionState.MultipleRows, open, false, null);
				facilities.AddToMenu(GridSelectionState.MultipleRows, delete, true, "Edit");
				facilities.AddToMenu("Name", GridSelectionState.AnyRows, rename, false, null);
				facilities.SetEnabledState("Open", false, GridSelectionState.MultipleRows);

				_grid.Selections.SelectRange(GridRangeInfo.Rows(1, 2), true);
				Assert.AreEqual(GridSelectionState.MultipleRows, facilities.SelectionState);
				facilities.BuildContextMenu(facilities.SelectionState, "Size");
				// For two rows on Size, Rename is left out because it belongs to Name, and Delete
				// shows up only inside Edit.
				CollectionAssert.AreEqual(new[] { "Open", "Edit" }, facilities.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.IsFalse(open.Enabled);
				Assert.AreSame(delete, facilities.ContextMenu.MenuItems[1].MenuItems[0]);

				GridUtility.SelectSingleRow(_grid, 1);
				facilities.BuildContextMenu(facilities.SelectionState, "Name");
				CollectionAssert.AreEqual(new[] { "Open", "Rename" }, facilities.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				// Open is enabled again because it was disabled only for the MultipleRows state.
				Assert.IsTrue(open.Enabled);
			}
		}

		[Test]
		public void DefaultConfigurationMessageSetsColumnOrderAndHiddenState()
		{
			TaskSession session = new TaskSession();
			using (GridFacilitiesAgent facilities = new GridFacilitiesAgent { GridReference = _grid })
			{
				facilities.Activate(session);
				// Each ColState names a column by data name and gives its new location; Name also
				// gets Hidden and Size a width.
				GridState state = new GridState
				{
					Columns = new Collection<ColState>
					{
						new ColState { DataName = "Name", Location = 2, Hidden = true },
						new ColState { DataName = "Size", Location = 1, Width = 80 }
					}
				};
				session.MessageBoard().SendMessage(new MessageTypeDescriptor(Constants.SetDefaultConfiguration).Xml, state);
			}

			// After the message, Size is column 1 with width 80, and Name is column 2 and hidden.
			Assert.AreEqual(1, GridUtility.GetColumnIndex(_grid, "Size"));
			Assert.AreEqual(2, GridUtility.GetColumnIndex(_grid, "Name"));
			Assert.IsTrue(_grid.Cols.Hidden[2]);
			Assert.AreEqual(80, _grid.Model.ColWidths[1]);
		}
	}
}
