using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// A text box for numbers: it takes only digits and the signs, separators and spaces that are
	/// allowed, and colours its text by the sign of the number.
	/// </summary>
	public class BindableNumericTextBox : TextBox
	{
		private Color _negativeColor = Color.Red;
		private Color _positiveColor = SystemColors.WindowText;

		public bool AllowDecimal { get; set; } = true;
		public bool AllowGroupSeparator { get; set; } = true;
		public bool AllowNegative { get; set; } = true;
		public bool AllowSpace { get; set; }

		public Color NegativeColor
		{
			get { return _negativeColor; }
			set { _negativeColor = value; UpdateColor(); }
		}

		public Color PositiveColor
		{
			get { return _positiveColor; }
			set { _positiveColor = value; UpdateColor(); }
		}

		/// <summary>Whether <paramref name="c"/> may be typed into the box.</summary>
		public bool IsAllowedChar(char c)
		{
			NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
			return char.IsDigit(c) || char.IsControl(c)
				|| (AllowDecimal && format.NumberDecimalSeparator.IndexOf(c) >= 0)
				|| (AllowGroupSeparator && format.NumberGroupSeparator.IndexOf(c) >= 0)
				|| (AllowNegative && format.NegativeSign.IndexOf(c) >= 0)
				|| (AllowSpace && c == ' ');
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!IsAllowedChar(e.KeyChar))
			{
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			UpdateColor();
			base.OnTextChanged(e);
		}

		private void UpdateColor()
		{
			ForeColor = Text.TrimStart().StartsWith(CultureInfo.CurrentCulture.NumberFormat.NegativeSign) ? _negativeColor : _positiveColor;
		}
	}
}
