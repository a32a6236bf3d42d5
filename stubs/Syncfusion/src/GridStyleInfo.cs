// Stand-in for Syncfusion's Windows Forms controls: the grid's cell styles
// (Syncfusion.Windows.Forms.Grid.GridStyleInfo and the values it holds). A style is a bag of
// settings; the stand-in grid applies text, colours, font and alignment to DataGridView cells.
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Styles;

namespace Syncfusion.Styles
{
	public enum StyleModifyType
	{
		Override,
		ApplyNew,
		Copy,
		Remove
	}
}

namespace Syncfusion.Windows.Forms.Grid
{
	public enum GridHorizontalAlignment { Left, Center, Right }
	public enum GridVerticalAlignment { Top, Middle, Bottom }
	public enum GridTextAlign { Default, Left, Right }
	public enum GridBorderStyle { None, Solid, Dotted, Dashed }
	public enum GridBorderWeight { Thin, Medium, Thick }
	public enum GridCellAppearance { Flat, Raised, Sunken }
	public enum GridDropDownStyle { Editable, Exclusive, DropDownList = Exclusive, AutoComplete }

	public class GridBorder
	{
		public GridBorder(GridBorderStyle style)
			: this(style, Color.Black, GridBorderWeight.Thin)
		{
		}

		public GridBorder(GridBorderStyle style, Color color, GridBorderWeight weight)
		{
			Style = style;
			Color = color;
			Weight = weight;
		}

		public GridBorderStyle Style { get; private set; }
		public Color Color { get; private set; }
		public GridBorderWeight Weight { get; private set; }
	}

	public class GridBordersInfo
	{
		public GridBorder Top { get; set; }
		public GridBorder Bottom { get; set; }
		public GridBorder Left { get; set; }
		public GridBorder Right { get; set; }

		internal GridBordersInfo Clone()
		{
			return (GridBordersInfo)MemberwiseClone();
		}
	}

	public class GridFontInfo
	{
		public bool Bold { get; set; }
		public bool Italic { get; set; }
		public bool Underline { get; set; }
		public bool Strikeout { get; set; }
		public string Facename { get; set; } = "Tahoma";
		public float Size { get; set; } = 8.25F;

		internal FontStyle FontStyle
		{
			get
			{
				return (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0)
					| (Underline ? FontStyle.Underline : 0) | (Strikeout ? FontStyle.Strikeout : 0);
			}
		}

		internal GridFontInfo Clone()
		{
			return (GridFontInfo)MemberwiseClone();
		}
	}

	public class GridMarginsInfo
	{
		public GridMarginsInfo()
		{
		}

		public GridMarginsInfo(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
	}

	public class GridCheckBoxCellInfo
	{
		public string CheckedValue { get; set; } = "True";
		public string UncheckedValue { get; set; } = "False";
	}

	public class GridCellValidateValueInfo
	{
		public double Maximum { get; set; } = double.MaxValue;
		public double Minimum { get; set; } = double.MinValue;
		public bool NumberRequired { get; set; }
	}

	/// <summary>The settings a style holds; cloning a store copies them.</summary>
	public class GridStyleInfoStore : ICloneable
	{
		internal string Text;
		internal object CellValue;
		internal bool HasCellValue;
		internal string Format;
		internal Type CellValueType;
		internal string CellType;
		internal string BaseStyle;
		internal string Description;
		internal bool? ReadOnly;
		internal bool? Enabled;
		internal bool WrapText;
		internal bool AutoSize;
		internal bool StrictValueType;
		internal int MaxLength;
		internal Color TextColor = Color.Empty;
		internal Color BackColor = Color.Empty;
		internal BrushInfo Interior;
		internal GridFontInfo Font;
		internal GridBordersInfo Borders;
		internal GridMarginsInfo TextMargins;
		internal GridCheckBoxCellInfo CheckBoxOptions;
		internal GridCellValidateValueInfo ValidateValue;
		internal GridHorizontalAlignment? HorizontalAlignment;
		internal GridVerticalAlignment? VerticalAlignment;
		internal GridTextAlign TextAlign;
		internal GridCellAppearance CellAppearance;
		internal GridDropDownStyle DropDownStyle;
		internal Image Image;

		public object Clone()
		{
			GridStyleInfoStore copy = (GridStyleInfoStore)MemberwiseClone();
			copy.Font = Font == null ? null : Font.Clone();
			copy.Borders = Borders == null ? null : Borders.Clone();
			return copy;
		}
	}

	/// <summary>
	/// The style of a cell, a column or the whole table. A cell's style may be tied to a grid
	/// cell: then its text and value read and write that cell.
	/// </summary>
	public class GridStyleInfo
	{
		private readonly GridStyleInfoStore _store;
		private readonly GridCellBinding _cell;
		// The column's style, which a cell's format and value type fall back on.
		private readonly GridStyleInfo _base;

		public GridStyleInfo()
			: this(new GridStyleInfoStore())
		{
		}

		public GridStyleInfo(GridStyleInfoStore store)
		{
			_store = store ?? new GridStyleInfoStore();
		}

		internal GridStyleInfo(GridStyleInfoStore store, GridCellBinding cell, GridStyleInfo baseStyle = null)
			: this(store)
		{
			_cell = cell;
			_base = baseStyle;
		}

		public GridStyleInfoStore Store { get { return _store; } }

		/// <summary>The cell's value; for a bound cell, the value in its data row.</summary>
		public object CellValue
		{
			get
			{
				if (_cell != null && !_store.HasCellValue)
				{
					return _cell.Value;
				}
				return _store.CellValue;
			}
			set
			{
				if (_cell != null && _cell.CanWrite)
				{
					_cell.Value = value;
					return;
				}
				_store.CellValue = value;
				_store.HasCellValue = true;
				_store.Text = null;
			}
		}

		/// <summary>The text shown: the value, formatted by Format where it has one.</summary>
		public string Text
		{
			get
			{
				if (_store.Text != null)
				{
					return _store.Text;
				}
				object value = CellValue;
				if (value == null || value == DBNull.Value)
				{
					return "";
				}
				IFormattable formattable = value as IFormattable;
				return formattable != null && !string.IsNullOrEmpty(Format) ? formattable.ToString(Format, null) : value.ToString();
			}
			set
			{
				if (_cell != null && _cell.CanWrite)
				{
					_cell.Value = value;
					return;
				}
				_store.Text = value;
			}
		}

		public string Format { get { return _store.Format ?? (_base == null ? null : _base.Format); } set { _store.Format = value; } }
		public Type CellValueType { get { return _store.CellValueType ?? (_base == null ? null : _base.CellValueType); } set { _store.CellValueType = value; } }
		/// <summary>
		/// From here on, each getter reads only this style's own store, and only Format and
		/// CellValueType above fall back on the column style, whereas Syncfusion's styles inherit
		/// unset values from their base, column and table styles.
		/// </summary>
		public string CellType { get { return _store.CellType; } set { _store.CellType = value; } }
		/// <summary>
		/// BaseStyle is only stored in this stub and never looked up, while Syncfusion's grid takes
		/// the settings of the base style with that name.
		/// </summary>
		public string BaseStyle { get { return _store.BaseStyle; } set { _store.BaseStyle = value; } }
		public string Description { get { return _store.Description; } set { _store.Description = value; } }
		public bool ReadOnly { get { return _store.ReadOnly ?? false; } set { _store.ReadOnly = value; } }
		public bool Enabled { get { return _store.Enabled ?? true; } set { _store.Enabled = value; } }
		public bool WrapText { get { return _store.WrapText; } set { _store.WrapText = value; } }
		public bool AutoSize { get { return _store.AutoSize; } set { _store.AutoSize = value; } }
		public bool StrictValueType { get { return _store.StrictValueType; } set { _store.StrictValueType = value; } }
		public int MaxLength { get { return _store.MaxLength; } set { _store.MaxLength = value; } }
		public Color TextColor { get { return _store.TextColor; } set { _store.TextColor = value; } }
		public Color BackColor { get { return _store.BackColor; } set { _store.BackColor = value; } }
		public BrushInfo Interior { get { return _store.Interior; } set { _store.Interior = value; } }
		public GridTextAlign TextAlign { get { return _store.TextAlign; } set { _store.TextAlign = value; } }
		public GridCellAppearance CellAppearance { get { return _store.CellAppearance; } set { _store.CellAppearance = value; } }
		public GridDropDownStyle DropDownStyle { get { return _store.DropDownStyle; } set { _store.DropDownStyle = value; } }
		public Image Image { get { return _store.Image; } set { _store.Image = value; } }

		public GridHorizontalAlignment HorizontalAlignment
		{
			get { return _store.HorizontalAlignment ?? GridHorizontalAlignment.Left; }
			set { _store.HorizontalAlignment = value; }
		}

		public GridVerticalAlignment VerticalAlignment
		{
			get { return _store.VerticalAlignment ?? GridVerticalAlignment.Top; }
			set { _store.VerticalAlignment = value; }
		}

		public GridFontInfo Font
		{
			get { return _store.Font ?? (_store.Font = new GridFontInfo()); }
			set { _store.Font = value; }
		}

		/// <summary>The font as a drawing font.</summary>
		public Font GdipFont
		{
			get { return new Font(Font.Facename, Font.Size, Font.FontStyle); }
		}

		public GridBordersInfo Borders
		{
			get { return _store.Borders ?? (_store.Borders = new GridBordersInfo()); }
		}

		public GridMarginsInfo TextMargins
		{
			get { return _store.TextMargins ?? (_store.TextMargins = new GridMarginsInfo()); }
			set { _store.TextMargins = value; }
		}

		public GridCheckBoxCellInfo CheckBoxOptions
		{
			get { return _store.CheckBoxOptions ?? (_store.CheckBoxOptions = new GridCheckBoxCellInfo()); }
		}

		public GridCellValidateValueInfo ValidateValue
		{
			get { return _store.ValidateValue ?? (_store.ValidateValue = new GridCellValidateValueInfo()); }
		}

		/// <summary>Forgets a value set on the style itself.</summary>
		public void ResetCellValue()
		{
			_store.CellValue = null;
			_store.HasCellValue = false;
			_store.Text = null;
		}

		/// <summary>Takes on the settings that <paramref name="style"/> has.</summary>
		public void ModifyStyle(GridStyleInfo style, StyleModifyType type)
		{
			// Only the settings below are merged, and CellType, BaseStyle, WrapText, AutoSize,
			// StrictValueType, MaxLength, TextMargins, CheckBoxOptions, ValidateValue,
			// CellAppearance, DropDownStyle and Image are left out, whereas Syncfusion merges
			// every setting the other style holds.
			GridStyleInfoStore other = style._store;
			// Every type other than ApplyNew overrides here, so Remove copies the other style's
			// settings in, unlike Syncfusion, where Remove takes away the settings that the other
			// style has.
			bool all = type != StyleModifyType.ApplyNew;
			if (other.Text != null && (all || _store.Text == null)) _store.Text = other.Text;
			if (other.HasCellValue && (all || !_store.HasCellValue)) { _store.CellValue = other.CellValue; _store.HasCellValue = true; }
			if (other.Format != null && (all || _store.Format == null)) _store.Format = other.Format;
			if (other.CellValueType != null && (all || _store.CellValueType == null)) _store.CellValueType = other.CellValueType;
			if (other.Description != null && (all || _store.Description == null)) _store.Description = other.Description;
			if (!other.TextColor.IsEmpty && (all || _store.TextColor.IsEmpty)) _store.TextColor = other.TextColor;
			if (!other.BackColor.IsEmpty && (all || _store.BackColor.IsEmpty)) _store.BackColor = other.BackColor;
			if (other.Interior != null && (all || _store.Interior == null)) _store.Interior = other.Interior;
			if (other.Font != null && (all || _store.Font == null)) _store.Font = other.Font.Clone();
			if (other.Borders != null && (all || _store.Borders == null)) _store.Borders = other.Borders.Clone();
			if (other.HorizontalAlignment != null && (all || _store.HorizontalAlignment == null)) _store.HorizontalAlignment = other.HorizontalAlignment;
			if (other.VerticalAlignment != null && (all || _store.VerticalAlignment == null)) _store.VerticalAlignment = other.VerticalAlignment;
			if (other.TextAlign != GridTextAlign.Default && (all || _store.TextAlign == GridTextAlign.Default)) _store.TextAlign = other.TextAlign;
			if (other.ReadOnly != null && (all || _store.ReadOnly == null)) _store.ReadOnly = other.ReadOnly;
			if (other.Enabled != null && (all || _store.Enabled == null)) _store.Enabled = other.Enabled;
		}

		/// <summary>Puts the style's look on a DataGridView cell style.</summary>
		internal void ApplyTo(DataGridViewCellStyle style)
		{
			// This method puts no borders, margins, cell appearance or image on the DataGridView
			// style, while Syncfusion's grid draws them.
			if (!TextColor.IsEmpty) style.ForeColor = TextColor;
			if (!BackColor.IsEmpty) style.BackColor = BackColor;
			if (Interior != null && !Interior.BackColor.IsEmpty) style.BackColor = Interior.BackColor;
			if (_store.Font != null) style.Font = GdipFont;
			if (!string.IsNullOrEmpty(Format)) style.Format = Format;
			if (WrapText) style.WrapMode = DataGridViewTriState.True;
			GridHorizontalAlignment h = TextAlign == GridTextAlign.Right ? GridHorizontalAlignment.Right
				: TextAlign == GridTextAlign.Left ? GridHorizontalAlignment.Left : HorizontalAlignment;
			if (_store.HorizontalAlignment != null || TextAlign != GridTextAlign.Default || _store.VerticalAlignment != null)
			{
				int row = VerticalAlignment == GridVerticalAlignment.Top ? 0 : VerticalAlignment == GridVerticalAlignment.Middle ? 1 : 2;
				int col = h == GridHorizontalAlignment.Left ? 0 : h == GridHorizontalAlignment.Center ? 1 : 2;
				style.Alignment = (DataGridViewContentAlignment)(1 << (row * 4 + col));
			}
		}
	}

	/// <summary>A named style that columns and cells can take settings from.</summary>
	public class GridBaseStyle
	{
		public GridBaseStyle()
		{
			StyleInfo = new GridStyleInfo();
		}

		public string Name { get; set; }
		public GridStyleInfo StyleInfo { get; private set; }
	}
}
