using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;

namespace Sage.ExcelIntegrator
{
	//----------------------------
	// GUID, ClassInterface:	ExcelStyle.cs
	//----------------------------
	/// <summary>
	/// External interfaces for the ExcelStyle object. See <see cref="IExcelStyle"/> for documentation.
	/// </summary>
	[Guid("1E6359A1-E18C-46fb-B546-89305591B2EE"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ProgIdAttribute("Sage.ExcelIntegrator.ExcelStyle.2.0")]


	//----------------------------
	// Class Sage.ExcelIntegrator.ExcelStyle:	ExcelStyle.cs
	//----------------------------
	public class ExcelStyle : IExcelStyle, IComparable
	{
		// Methodname:	ExcelStyle.cs
		#region Constructors
		//----------------------------
		// Constructor:		ExcelStyle.cs
		//----------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		public ExcelStyle()
		{
			SetDefaultAttributes();
		}

		//----------------------------
		// Constructor:		ExcelStyle.cs
		//----------------------------
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="style">An instantiated ExcelStyle object.</param>
		public ExcelStyle(ExcelStyle style)
		{
			mHorizontal = style.mHorizontal;
			mVertical = style.mVertical;
			mReadingOrder = style.mReadingOrder;
			mWrapText = style.mWrapText;
			mFontName = style.mFontName;
			mCharSet = style.mCharSet;
			mSize = style.mSize;
			mColor = style.mColor;
			mInteriorColor = style.mInteriorColor;
			mShowBorder = style.mShowBorder;
			mItalic = style.mItalic;
			mBold = style.mBold;
			mStyleName = style.mStyleName;
			mNumFormat = style.mNumFormat;
			mStrikethrough = style.mStrikethrough;
			mUnderline = style.mUnderline;
		}
		#endregion
		#region IComparable Methods
		//----------------------------
		// Method:		CompareTo
		//----------------------------
		/// <summary>
		/// Compares all attributes of this style with another style.
		/// </summary>
		/// <param name="obj">The ExcelStyle to compare with.</param>
		/// <returns>0 if all attributes match, otherwise -1.</returns>
		public int CompareTo(Object obj)
		{
			// Throws if obj is not an ExcelStyle; it never orders styles, it only returns 0 for
			// equal and -1 otherwise.
			ExcelStyle newStyle = (ExcelStyle) obj;

			if 
			(
				(mHorizontal	== newStyle.mHorizontal)
				&& (mVertical	== newStyle.mVertical)
				&& (mReadingOrder == newStyle.mReadingOrder)
				&& (mWrapText	== newStyle.mWrapText)
				&& (mFontName	== newStyle.mFontName)
				&& (mCharSet	== newStyle.mCharSet)
				&& (mSize		== newStyle.mSize)	
				&& (mColor		== newStyle.mColor)	
				&& (mInteriorColor == newStyle.mInteriorColor)	
				&& (mShowBorder == newStyle.mShowBorder)	
				&& (mItalic		== newStyle.mItalic)	
				&& (mBold		== newStyle.mBold)	
				&& (mStyleName  == newStyle.mStyleName)
				&& (mNumFormat  == newStyle.mNumFormat)
				&& (mStrikethrough == newStyle.mStrikethrough)
				&& (mUnderline  == newStyle.mUnderline)
			)
			{
				return 0;
			}

			return -1;
		}
		#endregion

		// ClassName:	ExcelStyle.cs
		#region Private Members
		private HorizAlign mHorizontal;
		private VertAlign mVertical;
		private ReadingOrder mReadingOrder;
		private bool mWrapText;
		private string mFontName;
		private int mCharSet;
		private int mSize;
		private Color mColor;
		private Color mInteriorColor;
		private bool mShowBorder;
		private bool mItalic;
		private bool mBold;
		private string mStyleName;
		private string mNumFormat;
		private bool mStrikethrough;
		private bool mUnderline;
		#endregion

		// Methodname:	ExcelStyle.cs
		#region Public Methods
		//----------------------------
		// Method:		SetDefaultAttributes
		//----------------------------
		/// <summary>
		/// Resets properties to default values.
		/// </summary>
		public void SetDefaultAttributes()
		{
			mHorizontal = HorizAlign.Left;				
			mVertical = VertAlign.Top;					
			mReadingOrder = ReadingOrder.LeftToRight;	
			mWrapText =	false;							
			mFontName = Constants.DEFAULT_FONT;					
			mCharSet = 1;								
			mSize = 11;									
			mColor = Color.Black;
			mInteriorColor = Color.White;
			mShowBorder = false;						
			mItalic = false;							
			mBold = false;								
			mStyleName = "";
			mNumFormat = "";							
			mStrikethrough = false;
			mUnderline = false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Horizontal alignment.
		/// </summary>
		public HorizAlign HorizAlignment
		{
			get{return mHorizontal;}
			set{mHorizontal = value;}
		}
		/// <summary>
		/// Vertical alignment. 
		/// </summary>
		public VertAlign VertAlignment
		{
			get{return mVertical;}
			set{mVertical = value;}
		}
		/// <summary>
		/// Cell text flow direction. (LTR or RTL)
		/// </summary>
		public ReadingOrder ReadingOrderProp
		{
			get{return mReadingOrder;}
			set{mReadingOrder = value;}
		}
		/// <summary>
		/// Wraps cell text onto multiple lines.
		/// </summary>
		public bool WrapText
		{
			get{return mWrapText;}
			set{mWrapText = value;}
		}
		/// <summary>
		/// The name of the font to use.
		/// </summary>
		public string FontName
		{
			get{return mFontName;}
			set{mFontName = value;}
		}
		/// <summary>
		/// Sets the numeric code for the font character 
		/// set. Defaults to 1.
		/// </summary>
		public int CharSet
		{
			get{return mCharSet;}
			set{mCharSet = value;}
		}
		/// <summary>
		/// The font size. Default is 11.
		/// </summary>
		public int FontSize
		{
			get{return mSize;}
			set{mSize = value;}
		}
		/// <summary>
		/// The font color. Default is Black.
		/// </summary>
		public Color FontColor
		{
			get{return mColor;}
			set{mColor = value;}
		}
		/// <summary>
		/// The cell interior color. Default is White.
		/// </summary>
		public Color InteriorColor
		{
			get{return mInteriorColor;}
			set{mInteriorColor = value;}
		}
		/// <summary>
		/// Display borders around the cell.
		/// </summary>
		public bool ShowBorder
		{
			get{return mShowBorder;}
			set{mShowBorder = value;}
		}
		/// <summary>
		/// Sets the text to italic.
		/// </summary>
		public bool Italic
		{
			get{return mItalic;}
			set{mItalic = value;}
		}
		/// <summary>
		/// Sets the text to bold.
		/// </summary>
		public bool Bold
		{
			get{return mBold;}
			set{mBold = value;}
		}
		/// <summary>
		/// Displays text with a line through it.
		/// </summary>
		public bool Strikethrough
		{
			get{return mStrikethrough;}
			set{mStrikethrough = value;}
		}
		/// <summary>
		/// Underlines the text.
		/// </summary>
		public bool Underline
		{
			get{return mUnderline;}
			set{mUnderline = value;}
		}
		/// <summary>
		/// Sets the name of this style.
		/// </summary>
		public string StyleName
		{
			get{return mStyleName;}
			set{mStyleName = value;}
		}

		//----------------------------
		// Method:		SetNumberFormat
		//----------------------------
		/// <summary>
		/// Formats numeric data in a style to the specified number of decimal 
		/// points, commas, and currency symbol.
		/// </summary>
		/// <param name="numberDecimals">The number of decimals to display.</param>
		/// <param name="dispCommas">Display number columsn.</param>
		/// <param name="numberProp">Display as currency or regular number.</param>
		public void SetNumberFormat(int numberDecimals, bool dispCommas, NumberProperty numberProp)
		{
			// Set the currency symbol
			if (numberProp == NumberProperty.Dollar)
			{
				// The format is appended to, never reset, so calling this twice on one style joins
				// both formats.
				mNumFormat += Constants.DOLLAR_SIGN;
			}

			// Set the commas
			if (dispCommas && numberProp != NumberProperty.Percent)
			{
				mNumFormat += Constants.COMMA_NUMBER_FORMAT;
			}

			// Set at least one digit
			mNumFormat += Constants.ZERO_FORMAT;

			// Set the number of decimals			
			if (numberDecimals > 0)
			{
				mNumFormat += ".";

				for (int i=1; i<=numberDecimals; i++)
				{
					mNumFormat += Constants.ZERO_FORMAT;
				}
			}

			// Set the percent symbol
			if (numberProp == NumberProperty.Percent)
			{
				mNumFormat += Constants.PERCENT_SIGN;
			}
		}
		#endregion 

		// Methodname:	ExcelStyle.cs
		#region Internal Methods
		//----------------------------
		// Method:		WriteFormattedXML
		//----------------------------
		/// <summary>
		/// Writes the ExcelStlye object to a formatted XML file.
		/// </summary>
		/// <param name="writer">An instantiated XmlTextWriter object.</param>
		/// <param name="styleID">The id of the style.</param>
		public void WriteFormattedXML(XmlWriter writer, int styleID)
		{
			writer.WriteStartElement (null, Constants.ELEMENT_STYLE, null);
			// The ID must be "s" plus the same number the cells use in StyleID.
			writer.WriteAttributeString (Constants.NAMESPACE_SS, "ID", null, "s" + styleID.ToString());

			// Write the alignment attributes
			writer.WriteStartElement (Constants.ELEMENT_ALIGNMENT);
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_HORIZONTAL, 
				null,	mHorizontal.ToString());

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_VERTICAL, 
				null, mVertical.ToString());

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_READING_ORDER, 
				null, mReadingOrder.ToString());

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WRAP_TEXT, 
				null, (mWrapText ? "1" : "0"));
			writer.WriteEndElement();				

			// Write the border attributes
			if (mShowBorder)
			{
				writer.WriteStartElement(Constants.ELEMENT_BORDERS);					

				writer.WriteStartElement(Constants.ELEMENT_BORDER); // Bottom
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_POSITION, 
					null, @"Bottom");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_LINE_STYLE, 
					null, @"Continuous");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WEIGHT, 
					null, @"3");
				writer.WriteEndElement();

				writer.WriteStartElement(Constants.ELEMENT_BORDER); // Left
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_POSITION, 
					null, @"Left");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_LINE_STYLE, 
					null, @"Continuous");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WEIGHT, 
					null, @"3");
				writer.WriteEndElement();

				writer.WriteStartElement(Constants.ELEMENT_BORDER); // Right
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_POSITION, 
					null, @"Right");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_LINE_STYLE, 
					null, @"Continuous");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WEIGHT, 
					null, @"3");
				writer.WriteEndElement();

				writer.WriteStartElement(Constants.ELEMENT_BORDER); // Top
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_POSITION, 
					null, @"Top");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_LINE_STYLE, 
					null, @"Continuous");

				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_WEIGHT, 
					null, @"3");
				writer.WriteEndElement();

				writer.WriteEndElement();
			}

			// Write the font attributes
			writer.WriteStartElement(Constants.ELEMENT_FONT);
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_FONT_NAME,	
				null, mFontName.ToString());

			// CharSet goes in the "x" prefix namespace declared on the workbook root, so the style
			// must be written inside that root.
			writer.WriteAttributeString("x", Constants.ATTRIBUTE_CHAR_SET, 
				null, mCharSet.ToString());

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_SIZE, 
				null, mSize.ToString());

			// Convert the color from decimal to hex
			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_COLOR, 
				null, "#" + mColor.ToArgb().ToString("X").Remove(0,2));

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_BOLD, 
				null, (mBold ? "1" : "0"));

			writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_ITALIC, 
				null, (mItalic ? "1" : "0"));

			if (mStrikethrough)
			{
				writer.WriteAttributeString(Constants.NAMESPACE_SS, 
				Constants.ATTRIBUTE_STRIKE_THROUGH, 
				null, (mStrikethrough ? "1" : "0"));
			}

			if (mUnderline)
			{
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_UNDERLINE, 
					null, "Single");
			}

			writer.WriteEndElement();				

			// Write the interior property
			// Change the color to hex
			if (!mInteriorColor.Equals(Color.White))
			{
				writer.WriteStartElement(Constants.ELEMENT_INTERIOR);
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_COLOR, null, "#" + mInteriorColor.ToArgb().ToString("X").Remove(0,2)); 
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_PATTERN, null, Constants.ATTRIBUTE_SOLID);
				writer.WriteEndElement();		
			}

			// Write the number format
			if (mNumFormat.Length > 0)
			{
				writer.WriteStartElement(Constants.ELEMENT_NUMBER_FORMAT);
				writer.WriteAttributeString(Constants.NAMESPACE_SS, Constants.ATTRIBUTE_FORMAT, null, mNumFormat);
				writer.WriteEndElement();				
			}

			writer.WriteEndElement();				
		}
		#endregion
	}


} // namespace Sage.ExcelIntegrator
