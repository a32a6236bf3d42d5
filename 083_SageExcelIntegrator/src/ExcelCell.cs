using System;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{

	//----------------------------
	// GUID, ClassInterface:	ExcelCell.cs
	//----------------------------
	/// <summary>
	/// External interfaces for the ExcelCell object. See <see cref="IExcelCell"/> for documentation.
	/// </summary>
	[Guid("3AFF78C8-E742-4f73-A04F-69C804C3C556"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgIdAttribute("Sage.ExcelIntegrator.ExcelCell.2.0")]


	//----------------------------
	// Class Sage.ExcelIntegrator.ExcelCell:	ExcelCell.cs
	//----------------------------
	public class ExcelCell : IExcelCell
	{
		// ClassName:	ExcelCell.cs
		#region Private Members
		private int mStyleIndex;
		private CellDataType mDataType;
		private string mCellValue;
		private string mFormula;
		#endregion

		// Methodname:	ExcelCell.cs
		#region Public Methods
		//----------------------------
		// Constructor:		ExcelCell.cs
		//----------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		public ExcelCell()
		{
			SetDefaultAttributes();
		}

		//----------------------------
		// Method:		SetDefaultAttributes
		//----------------------------
		/// <summary>
		/// Resets all attributes to default.
		/// </summary>
		public void SetDefaultAttributes()
		{
			mStyleIndex = 0;
			mDataType = CellDataType.String;
			mCellValue = "";
			mFormula = "";
		}
		#endregion

		// PropName:	ExcelCell.cs
		#region Public Properties
		/// <summary>
		/// The zero-based index of the style assigned to this cell.
		/// </summary>
		public int StyleIndex
		{
			get {return mStyleIndex;}
			set {mStyleIndex = value;}
		}
		/// <summary>
		/// The cell data type.
		/// </summary>
		public CellDataType DataType
		{
			get {return mDataType;}
			set {mDataType = value;}
		}
		/// <summary>
		/// The cell value. Must be enclosed in double quotes (") if type is string.
		/// </summary>
		public string CellValue
		{
			get {return mCellValue;}
			set {mCellValue = value;}
		}
		/// <summary> 
		/// The formula for this cell.
		/// </summary>
		public string Formula
		{
			get{return mFormula;}
			set{mFormula = value;}
		}
		#endregion
		// Methodname:	ExcelCell.cs
		#region Internal Methods
		//----------------------------
		// Method:		WriteFormattedXML
		//----------------------------
		/// <summary>
		/// Writes the contents of the cell to a formatted XML file.
		/// </summary>
		/// <param name="writer">An XmlWriter that is open to an XML file.</param>
		public void WriteFormattedXML(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement(Constants.ELEMENT_CELL);
			// The "s" prefix plus the index must match the ID a style is written with, so index 3
			// gives "s3"; the exporter numbers styles from 1.
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_STYLEID, null, (Constants.STYLE_INDEX_CHAR + mStyleIndex));

			// The formula attribute is left off when the formula is null or empty, so a plain
			// value cell carries no Formula attribute.
			if (!string.IsNullOrEmpty(mFormula))
			{
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_FORMULA, null, mFormula);
			}

			writer.WriteStartElement(Constants.ELEMENT_DATA);
			// The enum name is written as is, giving "String" or "Number", so renaming an enum
			// member changes the file.
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_TYPE, null, mDataType.ToString());
			// The value is written as escaped text, so it appears in the file exactly as given.
			writer.WriteString(mCellValue);
			// Closes Data first, then Cell; both must close before the next cell or row is
			// written.
			writer.WriteEndElement();				
			writer.WriteEndElement();				
		}
		#endregion
	}


} // namespace Sage.ExcelIntegrator
