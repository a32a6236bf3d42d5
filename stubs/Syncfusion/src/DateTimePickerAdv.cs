// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.DateTimePickerAdv,
// built on the Windows Forms DateTimePicker. Its drop-down calendar's settings are kept on a
// plain MonthCalendarAdv.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms
{
	public enum VisualStyle
	{
		Default,
		System,
		Office2003,
		Office2007
	}
}

namespace Syncfusion.Windows.Forms.Tools
{
	public class DateTimePickerAdv : DateTimePicker, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>
		/// The picker never shows or reads this calendar, and its drop-down is the base
		/// DateTimePicker's own, so these settings change nothing on screen; Syncfusion's picker
		/// drops down its calendar with them.
		/// </summary>
		private readonly MonthCalendarAdv _calendar = new MonthCalendarAdv();

		public DateTimePickerAdv()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public MonthCalendarAdv Calendar { get { return _calendar; } }
		/// <summary>
		/// These settings are only stored and change nothing here: no drawing, culture or null-date
		/// handling uses them, while Syncfusion's picker applies them.
		/// </summary>
		public BrushInfo BackgroundColor { get; set; }
		public Border3DStyle Border3DStyle { get; set; }
		public Color BorderColor { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public CultureInfo Culture { get; set; }
		public Image DropDownImage { get; set; }
		public bool EnableNullDate { get; set; }
		public bool EnableNullKeys { get; set; }
		public bool ThemedChildControls { get; set; }
		public bool ThemesEnabled { get; set; }
		public bool UseCurrentCulture { get; set; }
	}

	/// <summary>The settings of a date picker's drop-down calendar.</summary>
	public class MonthCalendarAdv : Control, ISupportInitialize
	{
		public bool AllowMultipleSelection { get; set; }
		public CultureInfo Culture { get; set; }
		public Font DaysFont { get; set; }
		public Font WeekFont { get; set; }
		public BrushInfo WeekInterior { get; set; }
		public DateTime MinValue { get; set; }
		public DateTime[] SelectedDates { get; set; }
		public bool SizeToFit { get; set; }
		public VisualStyle Style { get; set; }
		public bool ThemedEnabledGrid { get; set; }
		public Button NoneButton { get; } = new Button();
		public Button TodayButton { get; } = new Button();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
