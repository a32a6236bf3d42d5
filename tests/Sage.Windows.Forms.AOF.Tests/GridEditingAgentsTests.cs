/*
 * Each test gets a fresh three-row Vendors table bound through a DataView to a grid that allows
 * multi-row selection. A facilities agent is already activated on a shared TaskSession, and other
 * agents are activated after it through the Activate helper. Menu entries are found by building
 * the facilities' context menu for the current selection state and a column, then following the
 * item texts given as a path. Tests click those entries or change the table directly, then check
 * the table, the grid's columns or the clipboard.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Messaging;
using Sage.Windows.Forms.AOF.MINOVIO;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Tests
{
	/// <summary>
	/// The editing agents of a grid, activated as GridAgentOrganizer does (facilities first), on a
	/// grid shown on a form under Xvfb; their menu entries are chosen from the facilities' menu.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class GridEditingAgentsTests
	{
		private Form _form;
		private GridDataBoundGrid _grid;
		private DataTable _table;
		private TaskSession _session;
		private GridFacilitiesAgent _facilities;

		[SetUp]
		public void SetUp()
		{
			_table = new DataTable("Vendors");
			_table.Columns.Add("VENDOR", typeof(string));
			_table.Columns.Add("VYTDPD", typeof(double));
			_table.Rows.Add("10-1", 5.0);
			_table.Rows.Add("2-7", 7.0);
			_table.Rows.Add("3-1", 9.0);
			// AcceptChanges makes the three starting values the rows' original state before any
			// agent sees them.
			_table.AcceptChanges();
			_form = new Form();
			_grid = new GridDataBoundGrid { Name = "grdYTDTotals", Dock = DockStyle.Fill };
			_grid.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Multiple;
			_form.Controls.Add(_grid);
			_grid.DataSource = new DataView(_table);
			_form.Show();
			// DoEvents lets the newly shown grid process its pending messages. Clearing the
			// selection then makes every test start with no rows selected.
			Application.DoEvents();
			_grid.Selections.Clear();
			_session = new TaskSession();
			_facilities = Activate(new GridFacilitiesAgent());
		}

		[TearDown]
		public void TearDown()
		{
			_facilities.Dispose();
			_form.Dispose();
		}

		/// <summary>
		/// Sets the grid reference before Activate so the agent works on this grid, and returns the
		/// agent so callers can wrap it in using.
		/// </summary>
		private T Activate<T>(T agent) where T : GridAgentBaseSyncfusion
		{
			agent.GridReference = _grid;
			agent.Activate(_session);
			return agent;
		}

		/// <summary>
		/// Builds the menu again on every call, so it reflects the current selection and enabled
		/// states. It returns null as soon as one text in the path is missing, as with Fill Down on
		/// VENDOR.
		/// </summary>
		private MenuItem Entry(string column, params string[] path)
		{
			_facilities.BuildContextMenu(_facilities.SelectionState, column);
			Menu menu = _facilities.ContextMenu;
			MenuItem item = null;
			foreach (string text in path)
			{
				item = menu.MenuItems.Cast<MenuItem>().FirstOrDefault(m => m.Text == text);
				if (item == null)
					return null;
				menu = item;
			}
			return item;
		}

		[Test]
		public void UndoPutsBackTheChangedCellAndRedoMakesTheChangeAgain()
		{
			using (Activate(new GridUndoAgent { EnableUndo = true, EnableRedo = true }))
			{
				// Two edits give an undo history of 7, then 70, then 700. Undo twice goes back to
				// 70 and then 7, and redo returns to 70.
				_table.Rows[1]["VYTDPD"] = 70.0;
				_table.Rows[1]["VYTDPD"] = 700.0;
				// The view is unsorted and grid rows count from 1, so grid row 2 is table row 1.
				GridUtility.SelectSingleRow(_grid, 2);

				Entry("VYTDPD", "Undo").PerformClick();
				Assert.AreEqual(70.0, _table.Rows[1]["VYTDPD"]);
				Entry("VYTDPD", "Undo").PerformClick();
				Assert.AreEqual(7.0, _table.Rows[1]["VYTDPD"]);
				Entry("VYTDPD", "Redo").PerformClick();
				Assert.AreEqual(70.0, _table.Rows[1]["VYTDPD"]);

				// A new edit on another row empties the redo history, so the next Redo leaves the
				// value at 70.
				_table.Rows[0]["VYTDPD"] = 1.0;
				Entry("VYTDPD", "Redo").PerformClick();
				Assert.AreEqual(70.0, _table.Rows[1]["VYTDPD"], "a new change leaves nothing to redo");
			}
		}

		[Test]
		public void FillDownCopiesTheFirstSelectedValueIntoTheOtherSelectedRowsOfEnabledColumnsOnly()
		{
			GridFillDownAgentSyncfusion agent = new GridFillDownAgentSyncfusion();
			agent.EnabledForColumns.AddRange(new[] { "VYTDPD" });
			using (Activate(agent))
			{
				// Rows 1 to 3 are selected, so the first selected value, 5.0, is copied into the
				// other two rows. VENDOR has no entry because only VYTDPD is listed in
				// EnabledForColumns.
				_grid.Selections.SelectRange(GridRangeInfo.Rows(1, 3), true);
				Assert.IsNull(Entry("VENDOR", "Fill Down"));
				Entry("VYTDPD", "Fill Down").PerformClick();
			}
			CollectionAssert.AreEqual(new[] { 5.0, 5.0, 5.0 }, _table.Rows.Cast<DataRow>().Select(r => (double)r["VYTDPD"]));
			Assert.AreEqual("2-7", _table.Rows[1]["VENDOR"]);
		}

		[Test]
		public void ColumnSaverKeepsTheLayoutInTheCoordinatorsBucketAndAppliesItNextTime()
		{
			// A unique bucket name keeps the saved layout apart from other runs; the finally block
			// deletes its folder under LocalApplicationData.
			string bucket = "GridTests_" + Guid.NewGuid().ToString("N");
			_session.SetValue("Settings", new SettingsCoordinator { BucketName = bucket });
			try
			{
				using (Activate(new GridColumnSaverAgentSyncfusion { InstanceName = "Vendors", SettingsCoordinator = "Settings" }))
				{
					// MoveRange(2, 1, 1) moves VYTDPD to column 1. Width 123 then applies to
					// VYTDPD, and hiding column 2 hides VENDOR.
					_grid.Cols.MoveRange(2, 1, 1);
					_grid.Model.ColWidths[1] = 123;
					_grid.Cols.Hidden[2] = true;
					// The save request goes out through the message board while the agent is still
					// active.
					_session.MessageBoard().SendMessage(new MessageTypeDescriptor(Sage.AOF.Constants.RaiseSaveforSettingsCoordinator).Xml, null);
				}

				// A second grid with the same name, a new session and a coordinator on the same
				// bucket show that activation alone restores the layout.
				GridDataBoundGrid grid = new GridDataBoundGrid { Name = "grdYTDTotals" };
				_form.Controls.Add(grid);
				grid.DataSource = new DataView(_table);
				Application.DoEvents();
				TaskSession session = new TaskSession();
				session.SetValue("Settings", new SettingsCoordinator { BucketName = bucket });
				using (GridColumnSaverAgentSyncfusion agent = new GridColumnSaverAgentSyncfusion { InstanceName = "Vendors", SettingsCoordinator = "Settings", GridReference = grid })
					agent.Activate(session);

				Assert.AreEqual(1, GridUtility.GetColumnIndex(grid, "VYTDPD"));
				Assert.AreEqual(123, grid.Model.ColWidths[1]);
				Assert.IsTrue(grid.Cols.Hidden[2]);
			}
			finally
			{
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings", bucket);
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
		}

		/// <summary>
		/// Compares the integers before the first '-', so "2-7" (2) sorts before "10-1" (10),
		/// whereas plain string order would put "10-1" first. A value without a leading integer
		/// makes int.Parse throw.
		/// </summary>
		private sealed class NumericSections : IComparer
		{
			public int Compare(object x, object y)
			{
				return int.Parse(((string)x).Split('-')[0]).CompareTo(int.Parse(((string)y).Split('-')[0]));
			}
		}

		[Test]
		public void SortingByAColumnWithAComparerOrdersTheGridsRowsByIt()
		{
			SortableDataView view = new SortableDataView(new DataView(_table));
			view.SetComparer("VENDOR", new NumericSections());
			_grid.DataSource = view;
			// ApplySort needs the view's own property descriptors, which come from its ITypedList
			// side.
			PropertyDescriptorCollection properties = ((ITypedList)view).GetItemProperties(null);

			((IBindingList)view).ApplySort(properties["VENDOR"], ListSortDirection.Ascending);
			Application.DoEvents();
			CollectionAssert.AreEqual(new[] { "2-7", "3-1", "10-1" }, Enumerable.Range(1, 3).Select(r => GridUtility.GetDataRowFromRowIndex(_grid, r)["VENDOR"]));

			// "1-9" compares as 1, so the new row has to appear at grid row 1 while the sort stays
			// in force.
			_table.Rows.Add("1-9", 0.0);
			Application.DoEvents();
			Assert.AreEqual("1-9", GridUtility.GetDataRowFromRowIndex(_grid, 1)["VENDOR"], "an added row takes its place by the comparer");

			((IBindingList)view).ApplySort(properties["VYTDPD"], ListSortDirection.Descending);
			Application.DoEvents();
			Assert.AreEqual(9.0, GridUtility.GetDataRowFromRowIndex(_grid, 1)["VYTDPD"]);
		}

		[Test]
		public void ValidationRefusesAValueOutsideTheColumnsRangeAndMarksTheCell()
		{
			// VYTDPD must be a number from 0 to 100. 500 is refused, so the row keeps 5.0 and gets
			// a column error that mentions 100. 50 is accepted and clears the error.
			GridBoundColumn amount = new GridBoundColumn { MappingName = "VYTDPD" };
			amount.StyleInfo.ValidateValue.NumberRequired = true;
			amount.StyleInfo.ValidateValue.Minimum = 0;
			amount.StyleInfo.ValidateValue.Maximum = 100;
			_grid.GridBoundColumns.AddRange(new[] { new GridBoundColumn { MappingName = "VENDOR" }, amount });
			using (Activate(new GridValidationManagerAgentSyncfusion()))
			{
				DataRow row = _table.Rows[0];
				row["VYTDPD"] = 500.0;
				Assert.AreEqual(5.0, row["VYTDPD"]);
				StringAssert.Contains("100", row.GetColumnError("VYTDPD"));

				row["VYTDPD"] = 50.0;
				Assert.AreEqual(50.0, row["VYTDPD"]);
				Assert.IsEmpty(row.GetColumnError("VYTDPD"));
			}
		}

		[Test]
		public void CopiedRowsPasteIntoTheSelectedRowsButNotIntoReadOnlyColumns()
		{
			// VENDOR is read-only, so pasting a whole row may change only VYTDPD.
			_grid.GridBoundColumns.AddRange(new[] { new GridBoundColumn { MappingName = "VENDOR", ReadOnly = true }, new GridBoundColumn { MappingName = "VYTDPD" } });
			GridCutCopyPasteAgentSyncfusion agent = new GridCutCopyPasteAgentSyncfusion();
			agent.CopyOptions.Show = agent.PasteOptions.Show = true;
			using (Activate(agent))
			{
				GridUtility.SelectSingleRow(_grid, 3);
				Entry("VYTDPD", "Copy").PerformClick();
				// Copying grid row 3 gives the row's cells separated by a tab and ended with CRLF.
				Assert.AreEqual("3-1\t9\r\n", Clipboard.GetText());

				GridUtility.SelectSingleRow(_grid, 1);
				Entry("VYTDPD", "Paste").PerformClick();
				Assert.AreEqual(9.0, _table.Rows[0]["VYTDPD"]);
				Assert.AreEqual("10-1", _table.Rows[0]["VENDOR"]);

				// With the grid disabled, the Paste entry is built disabled.
				_grid.Enabled = false;
				Assert.IsFalse(Entry("VYTDPD", "Paste").Enabled);
			}
		}

		[Test]
		public void ColumnsEntriesHideAndShowColumnsExceptRequiredOnes()
		{
			// VENDOR is listed as required, so its entry under Columns is disabled. VYTDPD (grid
			// column 2) is hidden by one click, which leaves it unchecked, and shown again by a
			// second click.
			_session.SetValue("RequiredColumns", new StringCollection { "VENDOR" });
			using (Activate(new GridShowHideColumnAgent { RequiredColumns = "RequiredColumns" }))
			{
				GridUtility.SelectSingleRow(_grid, 1);
				Assert.IsFalse(Entry("VENDOR", "Columns", "VENDOR").Enabled);
				MenuItem amount = Entry("VENDOR", "Columns", "VYTDPD");
				amount.PerformClick();
				Assert.IsTrue(_grid.Cols.Hidden[2]);
				Assert.IsFalse(amount.Checked);
				amount.PerformClick();
				Assert.IsFalse(_grid.Cols.Hidden[2]);
			}
		}

		[Test]
		public void FreezeColumnsFreezesThroughTheClickedColumnAndFreesThemOnTheSecondChoice()
		{
			using (Activate(new GridFreezeColumnAgentSyncfusion()))
			{
				GridUtility.SelectSingleRow(_grid, 1);
				Entry("VYTDPD", "Freeze Columns").PerformClick();
				// Choosing the entry on VYTDPD freezes columns 1 and 2, so FrozenCount is 2; a
				// second choice sets it back to 0.
				Assert.AreEqual(2, _grid.Cols.FrozenCount);
				Entry("VYTDPD", "Freeze Columns").PerformClick();
				Assert.AreEqual(0, _grid.Cols.FrozenCount);
			}
		}

		[Test]
		public void DynamicStyleMakesTheFilteredCellsOfMatchingRowsReadOnly()
		{
			// Only VYTDPD cells in rows where VYTDPD > 6 become read-only. Row 0 (5.0) stays
			// editable, row 1 (7.0) does not, and VENDOR in column 0 is never affected.
			StyleFilter filter = new StyleFilter { Criteria = "VYTDPD > 6" };
			filter.Style.ReadOnly = true;
			filter.ColumnSet.Add("VYTDPD");
			_session.SetValue("StyleCriteria", new ArrayList { filter });
			using (Activate(new GridDynamicStyleSetupAgent { StyleCriteria = "StyleCriteria" }))
			{
				// Edits are attempted on the DataGridView found among the grid's child controls.
				DataGridView view = _grid.Controls.OfType<DataGridView>().Single();
				Assert.IsTrue(BeginsEdit(view, 0, 1), "5 does not meet the criteria");
				Assert.IsFalse(BeginsEdit(view, 1, 1));
				Assert.IsTrue(BeginsEdit(view, 1, 0), "the filter holds VYTDPD only");

				_table.Rows[1]["VYTDPD"] = 1.0;
				Assert.IsTrue(BeginsEdit(view, 1, 1), "the rows are matched again when the table changes");
			}
		}

		/// <summary>
		/// Reports whether editing could begin, then cancels and ends the edit so no value changes
		/// and the next call starts clean.
		/// </summary>
		private static bool BeginsEdit(DataGridView view, int row, int column)
		{
			view.CurrentCell = view.Rows[row].Cells[column];
			bool editing = view.BeginEdit(false);
			view.CancelEdit();
			view.EndEdit();
			return editing;
		}
	}
}
