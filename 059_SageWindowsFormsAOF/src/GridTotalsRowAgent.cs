using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using System.ComponentModel;
using System.Drawing;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Provides capabilities to add a totals/summary row to the grid.
	/// </summary>
	[Category("Grid")]
	[Description("Adds a totals/summary row at the bottom of the grid.")]
	public class GridTotalsRowAgent : GridAgentBaseSyncfusion
	{
		private Dictionary<string, GridStyleInfo> _TotalsCellInfo = new Dictionary<string, GridStyleInfo>();
		private Dictionary<string, GridCalculationBase> _TotalsInfo = new Dictionary<string, GridCalculationBase>();
		private GridControl totalsGrid;

		/// <summary>
		/// A dictionary list that stores the formula for calculating the totals.
		/// </summary>
		/// <value>The column wise totals info.</value>
		/// <example>
		/// <code>
		///  GridTotalsRowAgent _totalsAgent;
		///  
		///	private Dictionary&lt;string, GridCalculationBase&gt; _gridColumnSummaryInfo;
		///	public System.Collections.Generic.Dictionary&lt;string, GridCalculationBase&gt; GridColumnSummaryInfo
		///	{
		///    get
		///    {
		///        return _gridColumnSummaryInfo;
		///    }
		///    set
		///    {
		///        _gridColumnSummaryInfo = value;
		///    }        
		///	}        
		/// 
		/// public void OnAfterAgentInitialize(object sender, AgentEventArgs e)
		///	{
		///    _printGrid = sender as GridDataBoundGrid;
		///    _totalsAgent = _printGrid.GetAgent(typeof(GridTotalsRowAgent)) as GridTotalsRowAgent;
		///    if (_totalsAgent != null)
		///    {	// if totals agent assume all the totals need to be 
		///        //refreshed also, then 
		///        _totalsAgent.ColumnWiseTotalsInfo.Clear();
		///        foreach (KeyValuePair&lt;string, GridCalculationBase&gt; pair in GridColumnSummaryInfo)
		///        {
		///            _totalsAgent.ColumnWiseTotalsInfo.Add(pair.Key, pair.Value);
		///        }
		///        _totalsAgent.CalculateTotals();
		///    }
		///	}
		/// </code>
		/// </example>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dictionary<string, GridCalculationBase> ColumnWiseTotalsInfo
		{
			get { return _TotalsInfo; }
		}

		/// <summary>
		/// Resizes the totals row and moves it to the bottom of the grid.
		/// </summary>
		public void ResizeTotalsRow()
		{
			// The bounds are reset first so that shrinking by one row height does not accumulate
			// across repeated layout passes.
			this.GridReference.ResetGridBounds();
			GridReference.GridBounds = new Rectangle(GridReference.GridBounds.X, GridReference.GridBounds.Y,
				GridReference.GridBounds.Width, GridReference.GridBounds.Height - GridReference.DefaultRowHeight);
			// nBottom is the bottom of the original bounds; with a 300-pixel grid and 20-pixel
			// rows, bounds become 280 high and the totals row sits at y = 280.
			int nBottom = GridReference.GridBounds.Height + GridReference.DefaultRowHeight;
			totalsGrid.Location = new Point(0, nBottom - GridReference.DefaultRowHeight);
			// The width tracks the client area so the totals row spans the visible grid, not the
			// full scrolled width.
			totalsGrid.Size = new Size(GridReference.ClientSize.Width, GridReference.DefaultRowHeight);
		}

		/// <summary>
		/// Calculates the column wise totals.
		/// </summary>
		/// <remarks>
		/// Executes each item in the ColumnWiseTotalsInfo dictionary list which
		/// internally uses the calculation object to perform the actual calculation.
		/// For sample, please check <see cref="Sage.Windows.Forms.AOF.GridTotalsRowAgent.ColumnWiseTotalsInfo"/>.
		/// </remarks>
		public void CalculateTotals()
		{
			foreach (GridBoundColumn col in GridReference.Binder.InternalColumns)
			{
				// Column indexes are looked up by mapping name on every call because moving
				// columns changes their positions.
				int colIndex = GridUtility.GetColumnIndex(GridReference, col.MappingName);

				CalculateTotal(colIndex);

				// Format and value type are copied from the first data row so totals display like
				// the column; this reads row 1 and so assumes at least one row exists.
				totalsGrid[1, colIndex].Format = GridReference.Model[1, colIndex].Format;
				totalsGrid[1, colIndex].CellValueType = GridReference.Model[1, colIndex].CellValueType;

			}
		}

		private void CalculateTotal(int colIndex)
		{
			string colName = GridUtility.GetColumnName(GridReference, colIndex);

			// Columns with no registered calculation keep an empty totals cell.
			if (_TotalsInfo.ContainsKey(colName))
			{
				GridCalculationBase totals = _TotalsInfo[colName];
				if (totals != null)
				{
					// The index is refreshed right before calculating so the calculation reads the
					// column at its current position.
					totals.GridColumnIndex = colIndex;
					totals.GridReference = this.GridReference;
					totalsGrid[1, colIndex].CellValue = totals.Calculate();
				}
			}
		}

		/// <summary>
		/// Called when the agent is activated and initialized.
		/// </summary>
		protected override void OnActivate()
		{
			CreateTotalsGrid();
		}

		/// <summary>
		/// Releases all resources (controls etc.) used by the component
		/// </summary>
		/// <param name="disposing">true if release resources also</param>
		protected override void Dispose(bool disposing)
		{
			// totalsGrid is null when activation skipped creation, so the events were never
			// attached and must not be detached.
			if (disposing && totalsGrid != null)
			{
				UnRegisterGridEvents();

				GridReference.Controls.Remove(totalsGrid);
				totalsGrid.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Method to create the totals grid.
		/// </summary>
		private void CreateTotalsGrid()
		{
			// Creation runs once and is skipped for an empty grid; nothing here retries it when
			// rows are added later.
			if (totalsGrid != null || GridReference.Model.RowCount <= 0)
			{
				return;
			}

			totalsGrid = new GridControl();

			totalsGrid.ColCount = GridReference.Model.ColCount;
			totalsGrid.RowCount = 1;

			// Row 0 is the header row; hiding it leaves only the totals row visible.
			totalsGrid.Rows.Hidden[0] = true;

			totalsGrid.VScrollBehavior = GridScrollbarMode.Disabled;
			totalsGrid.HScrollBehavior = GridScrollbarMode.Disabled;

			// Disabled so that the totals row takes no focus, clicks or edits.
			totalsGrid.Enabled = false;
			totalsGrid.TabStop = false;

			totalsGrid.BackColor = Color.WhiteSmoke;
			totalsGrid.DefaultRowHeight = GridReference.DefaultRowHeight;

			totalsGrid.TableStyle = GridReference.Model.TableStyle;

			// Handlers are attached before the control is added and sized, so the first layout
			// already uses the main grid's widths.
			RegisterGridEvents();

			GridReference.Controls.Add(totalsGrid);
			ResizeTotalsRow();

			totalsGrid.Properties.RowHeaders = GridReference.Properties.RowHeaders;

			foreach (GridBoundColumn col in GridReference.Binder.InternalColumns)
			{
				int colIndex = GridUtility.GetColumnIndex(GridReference, col.MappingName);
				// The mapping name stored in Description is the key PrepareViewStyleInfo uses to
				// find the column's totals style.
				totalsGrid[1, colIndex].Description = col.MappingName;
				GridStyleInfo newstyle = new GridStyleInfo(col.StyleInfo.Store.Clone() as GridStyleInfoStore);
				newstyle.Font.Bold = true;
				newstyle.TextAlign = GridTextAlign.Right;
				// The cloned column style is cleared of any cell value so the stored style cannot
				// override the computed total.
				newstyle.ResetCellValue();
				_TotalsCellInfo.Add(col.MappingName, newstyle);
			}

			foreach (GridCalculationBase totalCalc in _TotalsInfo.Values)
			{
				// Calculations registered after activation get this reference in CalculateTotal
				// before their first Calculate call.
				totalCalc.GridReference = this.GridReference;
			}

			CalculateTotals();

			RefreshGrid();
		}

		private void RegisterGridEvents()
		{
			totalsGrid.Model.QueryColWidth += new GridRowColSizeEventHandler(totalsGrid_Model_QueryColWidth);
			totalsGrid.PrepareViewStyleInfo += new GridPrepareViewStyleInfoEventHandler(totalsGrid_PrepareViewStyleInfo);
			this.GridReference.Model.SaveCellInfo += new GridSaveCellInfoEventHandler(GridReference_SaveCellInfo);
			this.GridReference.Model.ColWidthsChanged += new GridRowColSizeChangedEventHandler(GridReference_ColWidthsChanged);
			this.GridReference.Layout += new LayoutEventHandler(GridReference_Layout);
			this.GridReference.LeftColChanged += new GridRowColIndexChangedEventHandler(GridReference_LeftColChanged);
			this.GridReference.Model.ColsMoved += new GridRangeMovedEventHandler(GridReference_ColsMoved);
		}

		private void UnRegisterGridEvents()
		{
			totalsGrid.Model.QueryColWidth -= new GridRowColSizeEventHandler(totalsGrid_Model_QueryColWidth);
			totalsGrid.PrepareViewStyleInfo -= new GridPrepareViewStyleInfoEventHandler(totalsGrid_PrepareViewStyleInfo);
			this.GridReference.Model.SaveCellInfo -= new GridSaveCellInfoEventHandler(GridReference_SaveCellInfo);
			this.GridReference.Model.ColWidthsChanged -= new GridRowColSizeChangedEventHandler(GridReference_ColWidthsChanged);
			this.GridReference.Layout -= new LayoutEventHandler(GridReference_Layout);
			this.GridReference.LeftColChanged -= new GridRowColIndexChangedEventHandler(GridReference_LeftColChanged);
			this.GridReference.Model.ColsMoved -= new GridRangeMovedEventHandler(GridReference_ColsMoved);
		}

		private void totalsGrid_PrepareViewStyleInfo(object sender, GridPrepareViewStyleInfoEventArgs e)
		{
			if (e.ColIndex > 0 && e.RowIndex > 0)
			{
				// Throws KeyNotFoundException for a cell whose Description was never set, such as
				// a column outside the bound columns.
				GridStyleInfo gi = this._TotalsCellInfo[e.Style.Description];
				e.Style.ModifyStyle(gi, Syncfusion.Styles.StyleModifyType.Override);
				e.Style.Borders.Top = new GridBorder(GridBorderStyle.Solid, Color.Orange, GridBorderWeight.Medium);
				e.Style.Borders.Bottom = new GridBorder(GridBorderStyle.Solid, Color.Orange, GridBorderWeight.Thin);
				e.Style.TextAlign = GridTextAlign.Right;
			}
			else if (e.ColIndex == 0 && e.RowIndex > 0)
			{
				e.Style.Text = " ";
				// Copying the row header interior from the first data row keeps the header column
				// looking continuous; this also needs at least one row.
				e.Style.Interior = this.GridReference.Model[1, 0].Interior;
			}
		}

		private void totalsGrid_Model_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			// Widths are read live from the main grid on every query, so resizing needs only a
			// repaint, done in GridReference_ColWidthsChanged.
			e.Size = this.GridReference.Model.ColWidths[e.Index];
			e.Handled = true;
		}

		private void GridReference_ColsMoved(object sender, GridRangeMovedEventArgs e)
		{
			// Moving the same range keeps each totals cell, and its Description, under its column.
			totalsGrid.Cols.MoveRange(e.From, e.Count, e.Target);
		}

		private void GridReference_LeftColChanged(object sender, GridRowColIndexChangedEventArgs e)
		{
			// Keeps the totals row scrolled in step with the main grid because its own scrollbars
			// are disabled.
			totalsGrid.LeftColIndex = GridReference.LeftColIndex;
		}

		private void GridReference_Layout(object sender, LayoutEventArgs e)
		{
			ResizeTotalsRow();
		}

		private void GridReference_ColWidthsChanged(object sender, GridRowColSizeChangedEventArgs e)
		{
			totalsGrid.Refresh();
		}

		private void GridReference_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
		{
			if (e.ColIndex > 0 && e.RowIndex > 0)
			{
				// Only the edited column is recalculated; header cells and the row header column
				// are ignored.
				CalculateTotal(e.ColIndex);
			}
		}
	}
}
