using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sage.ExcelIntegrator
{

	//----------------------------
	//	GUID, ClassInterface:	ExcelColumn.cs
	//----------------------------
	/// <summary>
	/// External interfaces for the ExcelColumn object. See <see cref="IExcelColumn"/> for documentation.
	/// </summary>
	[Guid("335ACA85-8588-4c1d-A8F1-1626A80D97F0"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgIdAttribute("Sage.ExcelIntegrator.ExcelColumn.2.0")]


	//----------------------------
	//	Class Sage.ExcelIntegrator.ExcelColumn:	ExcelColumn.cs
	//----------------------------
	public class ExcelColumn : IExcelColumn
	{
		// ClassName:	ExcelColumn.cs
		#region Private Members
		private bool mAutoFitWidth;
		private int mWidth;
		private int mIndex;
		private bool mHidden;
		#endregion

		// Methodname:	ExcelColumn.cs
		#region Public Methods
		//----------------------------
		// Constructor:		ExcelColumn.cs
		//----------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		public ExcelColumn()
		{
			mAutoFitWidth = true;
			mWidth = 0;
			mIndex = 0;
			mHidden = false;
		}

		//----------------------------
		// Constructor:		ExcelColumn.cs
		//----------------------------
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="column">The column to copy.</param>
		public ExcelColumn(ExcelColumn column)
		{
			// Copies every field so the worksheet keeps its own column, unaffected by later
			// changes to the caller's object.
			mAutoFitWidth = column.mAutoFitWidth;
			mWidth = column.mWidth;
			mIndex = column.mIndex;
			mHidden = column.mHidden;
		}


		//----------------------------
		// Constructor:		ExcelColumn.cs
		//----------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="autoFitWidth">Set to <c>true</c> to enable autofit.</param>
		/// <param name="width">The width of the column in points.</param>
		/// <param name="index">The 1-based index of this column in the worksheet.</param>
		/// <param name="hidden">Set to <c>true</c> to hide this column.</param> 
		public ExcelColumn(bool autoFitWidth, int width, int index, bool hidden)
		{
			mAutoFitWidth = autoFitWidth;
			mWidth = width;
			mIndex = index;
			mHidden = hidden;
		}
		#endregion

		// PropName:	ExcelColumn.cs
		#region Public Properties
		/// <summary>
		/// Enables dynamic width column behavior, where the width of the column is based 
		/// on the width of the content in the column. Defaults to <c>true</c>.
		/// </summary>
		public bool AutoFitWidth
		{
			get {return mAutoFitWidth;}
			set {mAutoFitWidth = value;}
		}
		/// <summary>
		/// Sets the width of the column in points.
		/// </summary>
		public int Width
		{
			get {return mWidth;}
			set {mWidth = value;}
		}
		/// <summary>
		/// The 1-based index of this column in the worksheet.
		/// </summary>
		public int Index
		{
			get {return mIndex;}
			set {mIndex = value;}
		}
		/// <summary>
		/// Sets colun to be hidden.
		/// </summary>
		public bool Hidden
		{
			get {return mHidden;}
			set {mHidden = value;}
		}
		#endregion

		// Methodname:	ExcelColumn.cs
		#region Internal Methods
		//----------------------------
		// Method:		WriteFormattedXML
		//----------------------------
		/// <summary>
		/// Writes the contents of the column to a formatted XML file.
		/// </summary>
		/// <param name="writer">An XmlWriter referencing a worksheet where this column is to be written.</param>
		public void WriteFormattedXML(XmlWriter writer)
		{
			writer.WriteStartElement(null, Constants.ELEMENT_COLUMN, null);
			// AutoFitWidth is written as "1" or "0", the same flag form the styles use.
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_AUTOFITWIDTH, null, (mAutoFitWidth ? "1" : "0"));
			// Width is always written, even when it is zero.
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WIDTH, null, mWidth.ToString());

			// An index of zero means no position was given, so the attribute is left out and the
			// column follows the one before it.
			if (mIndex != 0)
			{
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_INDEX, null, mIndex.ToString());						
			}

			// Hidden is written only when true, so inside this block the value is always "1".
			if (mHidden)
			{
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_HIDDEN, null, (mHidden ? "1" : "0"));						
			}

			writer.WriteEndElement();
		}
		#endregion
	}


} // namespace Sage.ExcelIntegrator
