/*
 * Registers two message handlers on the working set's message board when activated; each handler
 * turns the grid's rows into a list of row indexes and passes it to Export. Export keeps the
 * unhidden columns, builds a single-sheet workbook with one header row and then one sheet row per
 * index, and optionally opens the file. Dispose removes the handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Sage.Messaging;
using Sage.Windows.Forms.SyncfusionExtensions;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Exports a grid to an Excel workbook when its working set's message board carries
	/// "ExporttoExcelAll" (every row) or "ExporttoExcelSelection" (the selected rows). The sheet
	/// holds the visible columns in the grid's order, headed by their header text. The workbook is
	/// written to Settings.ExportFolder (the temp folder when unset) and, with OpenInExcel, opened
	/// by the program that the system gives .xlsx files.
	/// </summary>
	public class GridExportToExcelAgentSyncfusion : GridAgentBaseSyncfusion
	{
		public const string ExportAllMessage = "ExporttoExcelAll";
		public const string ExportSelectionMessage = "ExporttoExcelSelection";

		private MessageTargetDispatcher _dispatcher;
		private ExportSettings _settings = new ExportSettings { OpenInExcel = true };

		/// <summary>Where the workbook goes and whether it is opened afterwards.</summary>
		public ExportSettings Settings
		{
			get { return _settings; }
			// A null assignment becomes a fresh ExportSettings, which, unlike the initial one,
			// isn't given OpenInExcel = true here.
			set { _settings = value ?? new ExportSettings(); }
		}

		protected override void OnActivate()
		{
			_dispatcher = new MessageTargetDispatcher(workingSet.MessageBoard());
			_dispatcher.RegisterMessageTargetDelegate(ExportAllMessage, this, "OnExportAll");
			_dispatcher.RegisterMessageTargetDelegate(ExportSelectionMessage, this, "OnExportSelection");
		}

		private string OnExportAll(string messageTypeDescriptor, object argument)
		{
			List<int> rows = new List<int>();
			// Row 0 holds the headers, so data rows start at 1; with RowCount 3 the list is 1, 2,
			// 3.
			for (int r = 1; r <= GridReference.Model.RowCount; r++)
				rows.Add(r);
			Export(rows);
			return null;
		}

		private string OnExportSelection(string messageTypeDescriptor, object argument)
		{
			Export(GridUtility.GetRowNumbersForAnySelection(GridReference));
			return null;
		}

		/// <summary>Writes the given grid rows to a new workbook and returns its path.</summary>
		private string Export(List<int> rowIndexes)
		{
			GridDataBoundGrid grid = GridReference;
			List<int> columns = new List<int>();
			// Column 0 is the row header and is never exported.
			for (int c = 1; c <= grid.Model.ColCount; c++)
			{
				if (!grid.Cols.Hidden[c])
					columns.Add(c);
			}

			string folder = string.IsNullOrEmpty(_settings.ExportFolder) ? Path.GetTempPath() : _settings.ExportFolder;
			string name = string.IsNullOrEmpty(grid.Name) ? "Export" : grid.Name;
			// The timestamp runs down to milliseconds, so two exports of the same grid within one
			// second still get different file names.
			string path = Path.Combine(folder, string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyyMMdd_HHmmss_fff}.xlsx", name, DateTime.Now));

			using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
			{
				WorkbookPart workbookPart = document.AddWorkbookPart();
				workbookPart.Workbook = new Workbook();
				WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
				SheetData sheetData = new SheetData();
				worksheetPart.Worksheet = new Worksheet(sheetData);
				// The sheet reaches its worksheet part through the relationship id that
				// GetIdOfPart returns; without this entry the workbook has no visible sheet.
				workbookPart.Workbook.AppendChild(new Sheets()).AppendChild(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Sheet1" });

				Row header = new Row();
				foreach (int c in columns)
					header.AppendChild(TextCell(grid[0, c].Text));
				sheetData.AppendChild(header);

				foreach (int r in rowIndexes)
				{
					Row row = new Row();
					foreach (int c in columns)
						row.AppendChild(ValueCell(grid[r, c].CellValue));
					sheetData.AppendChild(row);
				}
				workbookPart.Workbook.Save();
			}

			if (_settings.OpenInExcel)
			{
				try
				{
					// The path is opened with whatever program the system associates with it; a
					// failure is only traced, and the path is still returned.
					Process.Start(path);
				}
				catch (Exception e)
				{
					Sage.Diagnostics.ErrorTrace.WriteLine(this, "Exported workbook {0} could not be opened: {1}", path, e.Message);
				}
			}
			return path;
		}

		private static Cell ValueCell(object value)
		{
			// Numeric types become number cells. The round-trip "R" format with the invariant
			// culture always writes a point, so 1234.5 stays "1234.5" even where the current
			// culture uses a comma.
			if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is char) && !(value is DBNull))
			{
				return new Cell
				{
					DataType = CellValues.Number,
					CellValue = new CellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture))
				};
			}
			if (value is DateTime)
				return TextCell(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
			// Null and DBNull give an empty cell. Anything else uses the current culture's text
			// form.
			return TextCell(value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture));
		}

		private static Cell TextCell(string text)
		{
			// Inline strings put the text in the cell itself, so the workbook needs no
			// shared-string table.
			return new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(text ?? string.Empty)) };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _dispatcher != null)
			{
				_dispatcher.UnRegisterAll();
				_dispatcher = null;
			}
			base.Dispose(disposing);
		}
	}
}
