using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Cut, Copy and Paste of whole rows on the grid's context menu. Copy puts the selected rows on
	/// the clipboard as tab-separated text, one line a row, with the grid's shown columns in their
	/// order (the hidden ones too when IncludeHiddenColumns is set); Cut copies and then empties
	/// the cells that may be edited; Paste writes the clipboard's lines into the selected rows from
	/// the first one down, column by column, skipping read-only columns. A paste of more rows than
	/// PasteWarningRowCountThreshold asks the user first.
	/// </summary>
	public class GridCutCopyPasteAgentSyncfusion : GridAgentBaseSyncfusion
	{
		private readonly ClipboardOptions _cutOptions = new ClipboardOptions();
		private readonly ClipboardOptions _copyOptions = new ClipboardOptions();
		private readonly ClipboardOptions _pasteOptions = new ClipboardOptions();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ClipboardOptions CutOptions { get { return _cutOptions; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ClipboardOptions CopyOptions { get { return _copyOptions; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ClipboardOptions PasteOptions { get { return _pasteOptions; } }

		public bool IncludeHiddenColumns { get; set; }

		/// <summary>Pasting more rows than this asks the user first; 0 never asks.</summary>
		public int PasteWarningRowCountThreshold { get; set; }

		protected override void OnActivate()
		{
			GridFacilitiesAgent facilities = Facilities;
			if (facilities == null)
				return;
			Offer(facilities, _cutOptions, "Cut", Cut, true);
			Offer(facilities, _copyOptions, "Copy", Copy, !_cutOptions.Show);
			Offer(facilities, _pasteOptions, "Paste", Paste, !_cutOptions.Show && !_copyOptions.Show);
		}

		private void Offer(GridFacilitiesAgent facilities, ClipboardOptions options, string text, Action action, bool separator)
		{
			if (!options.Show)
				return;
			facilities.AddToMenu(GridSelectionState.AnyRows, new MenuItem(text, (s, e) => action()), separator);
			facilities.SetEnabledState(text, IsEnabled(options), GridSelectionState.AnyRows);
			GridReference.EnabledChanged += (s, e) => facilities.SetEnabledState(text, IsEnabled(options), GridSelectionState.AnyRows);
		}

		private bool IsEnabled(ClipboardOptions options)
		{
			return options.EnabledOption == ClipboardEnabledOptions.WhenFacilitiesIsUserNavigable && GridReference.Enabled;
		}

		private void Copy()
		{
			if (!IsEnabled(_copyOptions))
				return;
			StringBuilder text = new StringBuilder();
			List<string> columns = Columns();
			foreach (DataRow row in GridUtility.GetSelectedDataRowCollection(GridReference))
				text.Append(string.Join("\t", columns.Select(c => Convert.ToString(row[c])).ToArray())).Append("\r\n");
			if (text.Length > 0)
				Clipboard.SetText(text.ToString());
		}

		private void Cut()
		{
			if (!IsEnabled(_cutOptions))
				return;
			Copy();
			List<string> columns = Columns().Where(Writable).ToList();
			foreach (DataRow row in GridUtility.GetSelectedDataRowCollection(GridReference))
			{
				foreach (string column in columns)
					row[column] = row.Table.Columns[column].DataType == typeof(string) ? (object)string.Empty : DBNull.Value;
			}
			RefreshGrid();
		}

		private void Paste()
		{
			if (!IsEnabled(_pasteOptions) || !Clipboard.ContainsText())
				return;
			string[] lines = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
			int count = lines.Length > 0 && lines[lines.Length - 1].Length == 0 ? lines.Length - 1 : lines.Length;
			if (PasteWarningRowCountThreshold > 0 && count > PasteWarningRowCountThreshold
				&& MessageBox.Show(GridReference, string.Format("Paste {0} rows?", count), GridReference.FindForm() == null ? string.Empty : GridReference.FindForm().Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			List<int> selected = GridUtility.GetRowNumbersForAnySelection(GridReference);
			if (selected.Count == 0)
				return;
			List<string> columns = Columns();
			for (int i = 0; i < count; i++)
			{
				DataRow row = GridUtility.GetDataRowFromRowIndex(GridReference, selected[0] + i);
				if (row == null)
					break;
				string[] values = lines[i].Split('\t');
				for (int c = 0; c < values.Length && c < columns.Count; c++)
				{
					if (Writable(columns[c]))
						row[columns[c]] = values[c].Length == 0 && row.Table.Columns[columns[c]].DataType != typeof(string) ? (object)DBNull.Value : values[c];
				}
			}
			RefreshGrid();
		}

		/// <summary>The mapping names of the columns that take part, in the grid's order.</summary>
		private List<string> Columns()
		{
			List<string> columns = new List<string>();
			GridDataBoundGrid grid = GridReference;
			for (int colIndex = 1; colIndex <= grid.Model.ColCount; colIndex++)
			{
				if (IncludeHiddenColumns || !grid.Cols.Hidden[colIndex])
					columns.Add(GridUtility.GetColumnName(grid, colIndex));
			}
			return columns;
		}

		private bool Writable(string columnName)
		{
			int colIndex = GridUtility.GetColumnIndex(GridReference, columnName);
			GridBoundColumn column = GridReference.Binder.InternalColumns.FirstOrDefault(c => c.MappingName == columnName);
			return colIndex > 0 && !GridReference.Cols.Hidden[colIndex] && (column == null || !(column.ReadOnly || column.StyleInfo.ReadOnly));
		}
	}
}
