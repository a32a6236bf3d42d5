using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// A date picker that can hold no date: its Value is a DateTime or null, and while it is null
	/// the box shows blank. Picking a date gives it a value again.
	/// </summary>
	public class DateTimePickerNullable : DateTimePicker
	{
		private bool _bIsNullDate;
		private DateTimePickerFormat _eFormat = DateTimePickerFormat.Long;

		/// <summary>The date shown, or null for none.</summary>
		public new object Value
		{
			get { return _bIsNullDate ? null : (object)base.Value; }
			set
			{
				if (value == null || value == DBNull.Value)
				{
					IsNullDate = true;
				}
				else
				{
					base.Value = Convert.ToDateTime(value);
					IsNullDate = false;
				}
			}
		}

		public bool IsNullDate
		{
			get { return _bIsNullDate; }
			set
			{
				_bIsNullDate = value;
				if (value)
				{
					base.Format = DateTimePickerFormat.Custom;
					CustomFormat = " ";
				}
				else
				{
					base.Format = _eFormat;
				}
			}
		}

		public new DateTimePickerFormat Format
		{
			get { return _eFormat; }
			set
			{
				_eFormat = value;
				if (!_bIsNullDate)
				{
					base.Format = value;
				}
			}
		}

		protected override void OnValueChanged(EventArgs eventargs)
		{
			// A date the user picks ends the blank state.
			if (_bIsNullDate && Focused)
			{
				IsNullDate = false;
			}
			base.OnValueChanged(eventargs);
		}
	}
}
