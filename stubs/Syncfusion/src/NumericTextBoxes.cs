// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.IntegerTextBox
// and DoubleTextBox, built on the Windows Forms TextBox. The value is the parsed text; text
// that isn't a number reads as zero.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class IntegerTextBox : TextBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		public event EventHandler IntegerValueChanged;

		/// <summary>
		/// NullString and the two settings after it are only stored in this stub, whereas
		/// Syncfusion's box shows NullString as its text when its value is null.
		/// </summary>
		public string NullString { get; set; }
		public bool NegativeInputPendingOnSelectAll { get; set; }
		public string OverflowIndicatorToolTipText { get; set; }

		public long IntegerValue
		{
			get
			{
				long value;
				return long.TryParse(Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) ? value : 0L;
			}
			set { Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (IntegerValueChanged != null)
			{
				IntegerValueChanged(this, EventArgs.Empty);
			}
		}
	}

	public class DoubleTextBox : TextBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		public event EventHandler DoubleValueChanged;

		public string NullString { get; set; }
		public bool NegativeInputPendingOnSelectAll { get; set; }
		public string OverflowIndicatorToolTipText { get; set; }

		public double DoubleValue
		{
			get
			{
				double value;
				return double.TryParse(Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) ? value : 0D;
			}
			set { Text = value.ToString(CultureInfo.CurrentCulture); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (DoubleValueChanged != null)
			{
				DoubleValueChanged(this, EventArgs.Empty);
			}
		}
	}
}
