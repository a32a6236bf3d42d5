/*
 * Declares the cell data type enum and the shared strings and numbers used to write Excel XML
 * Spreadsheet output: error texts, element and attribute names, file extensions, sheet names and
 * number-format pieces. ExcelCell, ExcelColumn, ExcelStyle, ExcelWorksheet and ExcelExporter read
 * these fields directly when they emit XML, so changing a value here changes the names in every
 * written workbook. The fields are static but not readonly, so a new value assigned at run time
 * applies to all later output.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{
	//----------------------------
	// Enum:	Constants.cs
	//----------------------------
	/// <summary>
	/// The data type of a cell.
	/// </summary>
	[ComVisible(true)]
	public enum CellDataType
	{
		/// <summary>
		/// ExcelCell writes the member name through ToString as the ss:Type attribute, so renaming
		/// a member changes the generated XML.
		/// </summary>
		String,
		Number
	}

	/// <summary>
	/// Internal codes, strings, and numbers.
	/// </summary>
	internal class Constants
	{
		/// <summary>
		/// The private constructor stops instances being created; all members are reached
		/// statically.
		/// </summary>
		private Constants() {}

		#region Public Members
		// Number of rows per worksheet
		public static int MAX_EXCEL_SPREADSHEET_ROWS = 65536; 
		/// <summary>
		/// ExcelExporter.Create throws this when Excel cannot be started or reports a major version
		/// below 10.
		/// </summary>
		public static string MESSAGE_MSEXCEL_2002 = "The system did not correctly create an Excel file.\r\n" + 
													"Excel 2003 must be installed in order\r\n" + 
													"to export Brightwater reports to Excel.";
		/// <summary>
		/// These error texts become the outer exception messages in ExcelExporter, with the
		/// original failure kept as the inner exception.
		/// </summary>
		public static string ERROR_CREATE		= "Error in Create method.";
		public static string ERROR_ADD_WORKSHEET= "Error adding worksheet.";
		public static string ERROR_ADD_STYLE	= "Error adding style.";
		public static string ERROR_ADD_COLUMN	= "Error adding column.";
		public static string ERROR_ADD_ROW		= "Error adding row.";
		public static string ERROR_ADD_CELL		= "Error adding cell.";
		public static string ERROR_ADD_STYLEID	= "Error adding style id.";
		public static string ERROR_GET_STYLEID	= "Error getting style id.";
		public static string ERROR_CLOSING_XMLSS= "Error closing XMLSS file.";
		public static string ERROR_CONVERTING	= "Error converting XML to Excel format.";
		/// <summary>
		/// CheckForError throws this on every call made after any earlier call has failed.
		/// </summary>
		public static string ERROR_PREVIOUS_ERROR = "Excel Exporter: Previous error condition exists.";

		/// <summary>
		/// Appended to the name passed to Create: Close writes "&lt;name&gt;.xml" and ConvertToXLS
		/// saves "&lt;name&gt;.xls" beside it.
		/// </summary>
		public static string EXTENSION_XML 	= ".xml";
		public static string EXTENSION_XLS 	= ".xls";
		/// <summary>
		/// AddRow names the first automatic worksheet "Sheet" plus the count, giving "Sheet1".
		/// </summary>
		public static string WORKSHEET_NAME	= "Sheet";
		/// <summary>
		/// Worksheets started after a sheet reaches the row limit are named with this prefix, a
		/// space and a counter, as in "Report 2".
		/// </summary>
		public static string WORKSHEET_REPORT_NAME	= "Report";


		/// <summary>
		/// ExcelStyle.SetDefaultAttributes uses this as the starting font name.
		/// </summary>
		public static string DEFAULT_FONT	= "Calibri";

		/// <summary>
		/// SetNumberFormat joins these pieces; for example, 2 decimals with commas and Dollar give
		/// "$#,##0.00".
		/// </summary>
		public static string DOLLAR_SIGN	= "$";
		public static string PERCENT_SIGN	= "%";
		public static string COMMA_NUMBER_FORMAT= "#,##";
		public static string ZERO_FORMAT	= "0";

        /// <summary>
        /// Prefix for the ss: attributes, bound in Close to the spreadsheet namespace.
        /// </summary>
        public static string NAMESPACE_SS   = "ss";
        public static string NAMESPACE_XMLNS = "xmlns";
		/// <summary>
		/// Style IDs and cell StyleID references use this prefix with a number, as in "s3", so both
		/// sides must use the same prefix.
		/// </summary>
		public static string STYLE_INDEX_CHAR = "s";

		/// <summary>
		/// Name of the placeholder worksheet that Close adds when no worksheets exist.
		/// </summary>
		public static string NO_DATA	= "No Data";
		/// <summary>
		/// Text of the Calculation element written in the ExcelWorkbook options.
		/// </summary>
		public static string MANUAL_CALCULATION = "ManualCalculation";

		// Elements
		public static string ELEMENT_CELL			= "Cell";
		public static string ELEMENT_DATA			= "Data";
		public static string ELEMENT_COLUMN			= "Column";

		// Excel elements
		public static string ELEMENT_WORKBOOK		= "Workbook";
		/// <summary>
		/// Options element that Close writes once, before the styles.
		/// </summary>
		public static string ELEMENT_EXCEL_WORKBOOK = "ExcelWorkbook";
		public static string ELEMENT_STYLES			= "Styles";
		public static string ELEMENT_STYLE			= "Style";
		public static string ELEMENT_ALIGNMENT		= "Alignment";
		public static string ELEMENT_BORDERS		= "Borders";
		public static string ELEMENT_BORDER			= "Border";
		public static string ELEMENT_FONT			= "Font";
		public static string ELEMENT_INTERIOR		= "Interior";
		public static string ELEMENT_NUMBER_FORMAT	= "NumberFormat";
		/// <summary>
		/// Wrapper element for each worksheet's buffered rows; only the Row elements inside it are
		/// copied into the workbook.
		/// </summary>
		public static string ELEMENT_ROOT			= "Root";
		public static string ELEMENT_ROW			= "Row";
		public static string ELEMENT_WORKSHEET		= "Worksheet";
		public static string ELEMENT_TABLE			= "Table";
		public static string ELEMENT_WORKSHEET_OPTS	= "WorksheetOptions";
		/// <summary>
		/// Calculation and DoNotCalculateBeforeSave are written together inside ExcelWorkbook.
		/// </summary>
		public static string ELEMENT_CALCULATION    = "Calculation";
		public static string ELEMENT_DO_NOT_CALCULATE = "DoNotCalculateBeforeSave";



		// Attributes
		public static string ATTRIBUTE_STYLEID		= "StyleID";
		public static string ATTRIBUTE_TYPE			= "Type";
        public static string ATTRIBUTE_AUTOFITWIDTH = "AutoFitWidth";
		public static string ATTRIBUTE_WIDTH		= "Width";
		public static string ATTRIBUTE_HORIZONTAL	= "Horizontal";
		public static string ATTRIBUTE_VERTICAL		= "Vertical";
		public static string ATTRIBUTE_READING_ORDER = "ReadingOrder";
		public static string ATTRIBUTE_WRAP_TEXT	= "WrapText";
		public static string ATTRIBUTE_POSITION		= "Position";
		public static string ATTRIBUTE_LINE_STYLE	= "LineStyle";
		public static string ATTRIBUTE_WEIGHT		= "Weight";
		public static string ATTRIBUTE_FONT_NAME	= "FontName";
		public static string ATTRIBUTE_CHAR_SET		= "CharSet";
		public static string ATTRIBUTE_SIZE			= "Size";
		public static string ATTRIBUTE_COLOR		= "Color";
		public static string ATTRIBUTE_BOLD			= "Bold";
		public static string ATTRIBUTE_ITALIC		= "Italic";
		public static string ATTRIBUTE_STRIKE_THROUGH = "StrikeThrough";
		public static string ATTRIBUTE_UNDERLINE	= "Underline";
		public static string ATTRIBUTE_PATTERN		= "Pattern";
		public static string ATTRIBUTE_SOLID		= "Solid";
		public static string ATTRIBUTE_FORMAT		= "Format";
		public static string ATTRIBUTE_AUTOFITHEIGHT = "AutoFitHeight";
		public static string ATTRIBUTE_HEIGHT		= "Height";
		public static string ATTRIBUTE_NAME			= "Name";
		/// <summary>
		/// ExcelWorksheet sets this attribute to 256 on each Table element.
		/// </summary>
		public static string ATTRIBUTE_EX_COLUMN_COUNT = "ExpandedColumnCount";
		/// <summary>
		/// These two values hold whole element markup rather than bare names.
		/// </summary>
		public static string ATTRIBUTE_NOT_DISP_GRID_LINES = "<DoNotDisplayGridlines/>";
		public static string ATTRIBUTE_NOT_DISP_OUTLINE = "<DoNotDisplayOutline/>";
        public static string ATTRIBUTE_FORMULA = "Formula";
        public static string ATTRIBUTE_INDEX = "Index";
        public static string ATTRIBUTE_HIDDEN = "Hidden";
		#endregion
	}
} // namespace Sage.ExcelIntegrator
