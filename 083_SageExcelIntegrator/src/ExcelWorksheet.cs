using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.IO;

namespace Sage.ExcelIntegrator
{
	internal class ExcelWorksheet
	{
		// Methodname:	ExcelWorksheet.cs
		#region Constructors
		//----------------------------
		// Constructor:		ExcelWorksheet.cs
		//----------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="sName">The name of the worksheet.</param>
		public ExcelWorksheet(string sName)
		{
            // Rows are buffered as XML in a memory stream and copied into the workbook at Close,
            // so a sheet's memory grows with its row count.
            mRowsWriter = new XmlTextWriter(new MemoryStream(), Encoding.UTF8);
			mColumns    = new ArrayList();
			mFirstRow	= true;
			mName		= sName;
			mRowCount	= 0;
		}
		#endregion

		// ClassName:	ExcelWorksheet.cs
		#region Private Members
        private XmlTextWriter mRowsWriter;
		private ArrayList mColumns;
		private string mName;
		private	bool mFirstRow;
		private int mRowCount;
		#endregion

		// PropName:	ExcelWorksheet.cs
		#region Public Properties
		//----------------------------
		// Property:	Name
		//----------------------------
		/// <summary>
		/// The name of the worksheet.
		/// </summary>
		public string Name
		{
			get{return mName;}
			set{mName = value;}
		}
		//----------------------------
		// Property:	RowCount
		//----------------------------
		/// <summary>
		/// The number of rows added to the worksheet.
		/// </summary>
		public int RowCount
		{
			get{return mRowCount;}
		}
		#endregion

		// Methodname:	ExcelWorksheet.cs
		#region Public Methods
		//----------------------------
		// Method:		CloseRowsWriter
		//----------------------------
		/// <summary>
		/// Closes the writer that holds the rows.
		/// </summary>
		public void CloseRowsWriter()
		{
			mRowsWriter.Close();
		}

		//----------------------------
		// Method:		AddColumn
		//----------------------------
		/// <summary>
		/// Adds a copy of the column to the worksheet.
		/// </summary>
		/// <param name="column">The column to add.</param>
		public void AddColumn(IExcelColumn column)
		{
			// mColumns holds <Column> elements
			ExcelColumn newColumn = new ExcelColumn((ExcelColumn) column);
			mColumns.Add(newColumn);
		}

		//----------------------------
		// Method:		AddRow
		//----------------------------
		/// <summary>
		/// Closes the previous row and opens a new one.
		/// </summary>
		public void AddRow()
		{
			int endRowWriter = 0;

			// The count is raised before writing, so the 1000th row triggers a flush.
			mRowCount++;

			// Each new row closes the one before it, so the last row stays open until
			// WriteFormattedXML.
			if (!mFirstRow)
			{
				// Close row
				mRowsWriter.WriteEndElement();
			}
			else
			{
				// A Root wrapper with the spreadsheet namespaces makes the buffered rows a single
				// well-formed fragment that can be read back.
				mRowsWriter.WriteStartElement(Constants.ELEMENT_ROOT);
				mRowsWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, null, null, @"urn:schemas-microsoft-com:office:spreadsheet");
				mRowsWriter.WriteAttributeString(Constants.NAMESPACE_XMLNS, Constants.NAMESPACE_SS, null, @"urn:schemas-microsoft-com:office:spreadsheet");
				
				mFirstRow = false;
			}

				
			// add row
			mRowsWriter.WriteStartElement(Constants.ELEMENT_ROW);
			mRowsWriter.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_AUTOFITHEIGHT, null, @"1");
			mRowsWriter.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_HEIGHT, null, @"15");
			// Flushes every 1000 rows so the buffered text reaches the memory stream.
			Math.DivRem(mRowCount, 1000, out endRowWriter);

			if (endRowWriter == 0){
				// Flush the row writer
				mRowsWriter.Flush();
			}
		}

		//----------------------------
		// Method:		AddCell
		//----------------------------
		/// <summary>
		/// Writes the cell to the current row.
		/// </summary>
		/// <param name="cell">The cell to add.</param>
		public void AddCell(IExcelCell cell)
		{
			((ExcelCell) cell).WriteFormattedXML(mRowsWriter);
		}
		#endregion

		// Methodname:	ExcelWorksheet.cs
		#region Internal Methods
		//----------------------------
		// Method:		WriteFormattedXML
		//----------------------------
		/// <summary>
		/// Writes the worksheet, its columns and its rows to the workbook.
		/// </summary>
		/// <param name="writer">The writer of the workbook.</param>
		public void WriteFormattedXML (XmlTextWriter writer)
		{
			// A sheet with no rows is never written, so it drops out of the workbook.
			if (mFirstRow)
			{
				return;
			}

			// Closes the last open Row and then Root; this runs only once per sheet.
			mRowsWriter.WriteEndElement();
			mRowsWriter.WriteEndElement();
				
			writer.WriteStartElement(Constants.ELEMENT_WORKSHEET);
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_NAME, null, mName);
			writer.WriteStartElement(Constants.ELEMENT_TABLE);
			// A fixed column count is declared, whatever columns were added.
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_EX_COLUMN_COUNT, null, "256");


			foreach (ExcelColumn column in mColumns)
			{
				column.WriteFormattedXML(writer);
			}

			// Flush the row writer and read the rows back from the beginning
			mRowsWriter.Flush();
            mRowsWriter.BaseStream.Seek(0, SeekOrigin.Begin);
            XmlTextReader xmlReader = new XmlTextReader(mRowsWriter.BaseStream);

			xmlReader.MoveToContent();

			while (!xmlReader.EOF)
			{
				if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == Constants.ELEMENT_ROW))
				{
					// WriteNode copies the whole Row and moves the reader past it, so Read is
					// called only for nodes that are not rows.
					writer.WriteNode(xmlReader, true);
				}
				else
				{
					xmlReader.Read();
				}
			}
			
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion
	}
} // namespace Sage.ExcelIntegrator
