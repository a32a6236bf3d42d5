/*
 * Builds an Excel workbook in XML Spreadsheet form and can then convert it to .xls through Excel
 * automation. The calls must come in this order: Create checks the installed Excel version and
 * stores the file name; styles, worksheets, columns, rows and cells are then added; Close writes
 * "<name>.xml"; ConvertToXLS saves it as "<name>.xls". Styles are kept as copies in an ordered
 * list, and a style's ID is its position plus one. New columns, rows and cells always go to the
 * last worksheet added. Any failure sets a shared error flag, and after that every public call
 * throws ERROR_PREVIOUS_ERROR.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.Excel;

namespace Sage.ExcelIntegrator
{
	//----------------------------
	//	GUID, ClassInterface:	ExcelExporter.cs
	//----------------------------
	[Guid("8AD22661-1768-4b8b-ABDC-1CE3BF5CDC53"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgIdAttribute("Sage.ExcelIntegrator.ExcelExporter.2.0")]


	public class ExcelExporter : IExcelExporter
																				 
	{
		#region Private Members

		/// <summary>
		/// Holds ExcelStyle copies; the style at index i is written as "s" plus (i + 1).
		/// </summary>
		private ArrayList mStyles;
		private ArrayList mWorksheets;
		private string mFileName;
		/// <summary>
		/// Once set it stays set, so the exporter cannot be used again after any failure.
		/// </summary>
		private bool mErrors = false;
		/// <summary>
		/// Suffix for the next continuation sheet; it starts at 2, so the first one is "Report 2".
		/// </summary>
		private int mReportContCounter = 2;
		#endregion

		#region Public Methods
		public ExcelExporter()
		{
			mErrors = false;
			mStyles = new ArrayList(); 
			mWorksheets   = new ArrayList();
		}

		public void Create(string fileName)
		{
			CheckForError();

			try
			{
				Microsoft.Office.Interop.Excel.Application ExcelObject = null;

				// Validate Excel version
				try
				{
					// Any failure to find or start Excel becomes the same version message.
					Type excelType = Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
					ExcelObject = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(excelType);
				}
				catch
				{
					throw new Exception(Constants.MESSAGE_MSEXCEL_2002);
				}

				string excelApplicationVersion;
				try
				{
					// The finally block quits Excel and releases the COM object even if reading
					// Version throws.
					excelApplicationVersion = ExcelObject.Version;
				}
				finally
				{
					ExcelObject.Quit();
					Marshal.ReleaseComObject(ExcelObject);
				}

				// For "11.0" the last dot is at index 2, so Remove leaves "11"; only the major
				// version is compared.
				int lastDotPosition = excelApplicationVersion.LastIndexOf('.');
				//Remove minor version and build revision  from excel version as we are only interested in major version of the application
				excelApplicationVersion = excelApplicationVersion.Remove(lastDotPosition, (excelApplicationVersion.Length - lastDotPosition));
				ExcelObject = null;

				if (Convert.ToSingle(excelApplicationVersion) < 10)
				{
					throw new Exception(Constants.MESSAGE_MSEXCEL_2002);
				}

				// The name is stored only after the version check passes.
				mFileName = fileName;
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(ex.Message, ex);
			}
		}

		public void AddWorksheet(string name)
		{
			CheckForError();
			
			try
			{
				mWorksheets.Add(new ExcelWorksheet(name));
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_ADD_WORKSHEET, ex);
			}
		}

		public int AddStyle(IExcelStyle style)
		{
			CheckForError();

			try					
			{	
				// The cast fails for IExcelStyle objects that are not ExcelStyle, and the error
				// flag is then set. A copy is stored, so later edits to the caller's object do not
				// change the saved style. Add returns the index, so the first style gets ID 1.
				ExcelStyle excStyle = new ExcelStyle((ExcelStyle) style);
				return mStyles.Add(excStyle) + 1; 
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_ADD_STYLE, ex);
			}
		}

		public void AddColumn(IExcelColumn column)
		{
			CheckForError();
			
			try
			{
				// With no worksheets, CurrentWorksheet indexes -1 and throws, so AddWorksheet or
				// AddRow must come first.
				CurrentWorksheet.AddColumn(column);
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_ADD_COLUMN, ex);
			}
		}
		
		public void AddRow()
		{
			CheckForError();
			
			try
			{
				// If there are no worksheets, add one
				if (mWorksheets.Count <= 0)
				{
					// With an empty list this gives "Sheet1".
					AddWorksheet(Constants.WORKSHEET_NAME + (mWorksheets.Count +1).ToString());
				}
				else if (mWorksheets.Count > 0 && CurrentWorksheet.RowCount >= Constants.MAX_EXCEL_SPREADSHEET_ROWS)
				{
					// When the current sheet holds 65536 rows, a new sheet such as "Report 2"
					// becomes current and the counter moves to 3.
					AddWorksheet(Constants.WORKSHEET_REPORT_NAME + " " + mReportContCounter.ToString());
					mReportContCounter++;
				}

				
				// Add the row
				CurrentWorksheet.AddRow();
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_ADD_ROW, ex);
			}		
		}

		public void AddCell(IExcelCell cell)
		{
			CheckForError();
			
			try
			{
				// The cell is written into the open row of the last worksheet.
				CurrentWorksheet.AddCell(cell);
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_ADD_CELL, ex);
			}
		}

		public int GetStyleID(IExcelStyle style)
		{
			CheckForError();

			int styleID;
			
			try
			{
				ExcelStyle target = (ExcelStyle) style;

				// The style list is not sorted, so search it in order
				styleID = ~mStyles.Count;
				// For the list [A, B], searching for B returns 2; a new style C is appended at
				// index 2 and returns 3.
				for (int i = 0; i < mStyles.Count; i++)
				{
					// CompareTo returns 0 only when all sixteen style fields are equal.
					if (((ExcelStyle) mStyles[i]).CompareTo(target) == 0)
					{
						styleID = i;
						break;
					}
				}
				// No equal style yet: add a copy, as AddStyle does
				if (styleID < 0) styleID = mStyles.Add(new ExcelStyle(target));

                //Return the position id plus 1
				return (styleID + 1);
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_GET_STYLEID, ex);
			}
		}

		public int StyleCount
		{
			// The number of styles, which is also the highest ID handed out.
			get {return mStyles.Count;}
		}
		#endregion

		#region Internal Methods		
		public void Close()
		{
			CheckForError();

			try
			{
				// Open the XML file for writing and set formatting
				XmlTextWriter writer = 
					new XmlTextWriter(mFileName + Constants.EXTENSION_XML, Encoding.UTF8);

				writer.Formatting = Formatting.Indented;

				writer.WriteStartDocument();		

				// Write the Excel header
				writer.WriteStartElement   (Constants.ELEMENT_WORKBOOK);
				// The default namespace and the ss prefix share the spreadsheet URN, so plain
				// elements and ss: attributes resolve to one namespace.
				writer.WriteAttributeString(Constants.NAMESPACE_XMLNS, 
						null, null, @"urn:schemas-microsoft-com:office:spreadsheet");
				
				writer.WriteAttributeString(Constants.NAMESPACE_XMLNS, 
						@"o", null, @"urn:schemas-microsoft-com:office:office");
                
				writer.WriteAttributeString(Constants.NAMESPACE_XMLNS, 
						@"x", null, @"urn:schemas-microsoft-com:office:excel");

				writer.WriteAttributeString(Constants.NAMESPACE_XMLNS, 
						Constants.NAMESPACE_SS, 
						null, @"urn:schemas-microsoft-com:office:spreadsheet");

				writer.WriteStartElement(Constants.ELEMENT_EXCEL_WORKBOOK);
				writer.WriteAttributeString(Constants.NAMESPACE_XMLNS, 
						null, null, @"urn:schemas-microsoft-com:office:excel");


				writer.WriteElementString(Constants.ELEMENT_CALCULATION, 
										  Constants.MANUAL_CALCULATION);
				writer.WriteElementString(Constants.ELEMENT_DO_NOT_CALCULATE, null);
				writer.WriteEndElement();
	
				// Write the styles
				writer.WriteStartElement(Constants.ELEMENT_STYLES);
				foreach (ExcelStyle style in mStyles)
				{
					// ArrayList.IndexOf falls back to reference equality here, so each entry gets
					// the same ID that AddStyle or GetStyleID returned.
					style.WriteFormattedXML(writer, mStyles.IndexOf(style) + 1);
				}
				writer.WriteEndElement();

				// If there are no worksheets, then add one with a no data cell
				if (mWorksheets.Count == 0)
				{
					ExcelCell noData = new ExcelCell();
					// Uses the ID of the last style added, or 0 when there are no styles.
					noData.StyleIndex = mStyles.Count;

					// These calls pass CheckForError because the flag is still clear at this
					// point.
					AddWorksheet(Constants.NO_DATA);
					AddRow();
					AddCell(noData);
				}


				// Write the worksheets
				foreach (ExcelWorksheet worksheet in mWorksheets)
				{
					// A worksheet with no rows writes nothing; its memory writer is closed only
					// after its rows have been copied.
					worksheet.WriteFormattedXML (writer);
					worksheet.CloseRowsWriter();
				}

				// Closes the Workbook element.
				writer.WriteEndElement();

				writer.Close();
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_CLOSING_XMLSS, ex);
			}
		}

		public void ConvertToXLS(bool deleteXMLFile)
		{
			CheckForError();

			try
			{
				// Excel opens the XML workbook that Close wrote and saves it beside it as "<fileName>.xls".
				Type excelType = Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
				Microsoft.Office.Interop.Excel.Application ExcelObject = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(excelType);
				Workbook workbook = ExcelObject.Workbooks.Open(mFileName + Constants.EXTENSION_XML);
				// xlWorkbookNormal saves in the binary .xls format, and Close(false) then discards
				// further changes.
				workbook.SaveAs(mFileName + Constants.EXTENSION_XLS, XlFileFormat.xlWorkbookNormal);
				workbook.Close(false);
				ExcelObject.Quit();

				if (deleteXMLFile)
				{
					// Runs only after SaveAs succeeded, so the XML is never deleted without a
					// saved .xls.
					System.IO.File.Delete(mFileName + Constants.EXTENSION_XML);
				}
			}
			catch(Exception ex)
			{
				mErrors = true;
				throw new Exception(Constants.ERROR_CONVERTING, ex);
			}
		}
		#endregion

		#region Private methods	
		private ExcelWorksheet CurrentWorksheet
		{
			// The most recently added worksheet; this throws while the list is empty.
			get{return (ExcelWorksheet) mWorksheets[mWorksheets.Count-1];}
		}

		private void CheckForError()
		{
			if (mErrors)
			{
				throw new Exception(Constants.ERROR_PREVIOUS_ERROR);
			}
		}
		#endregion
	}


} // namespace Sage.ExcelIntegrator
