using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Widens the drop-down list of each combo box in Controls to its longest item whenever it
	/// opens, so no item is cut off; it is never made narrower than the box.
	/// </summary>
	public class ComboBoxAutoDropWidthAgent : Agent
	{
		private readonly List<ComboBox> _controls = new List<ComboBox>();

		public string InstanceName { get; set; }

		/// <summary>The combo boxes to watch, added before activation.</summary>
		public List<ComboBox> Controls
		{
			get { return _controls; }
		}

		protected override void OnActivate()
		{
			foreach (ComboBox combo in _controls)
				combo.DropDown += OnDropDown;
		}

		private static void OnDropDown(object sender, EventArgs e)
		{
			ComboBox combo = (ComboBox)sender;
			int width = combo.Width;
			int scrollBar = combo.Items.Count > combo.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
			foreach (object item in combo.Items)
			{
				int itemWidth = TextRenderer.MeasureText(combo.GetItemText(item), combo.Font).Width + scrollBar;
				if (itemWidth > width)
					width = itemWidth;
			}
			combo.DropDownWidth = width;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (ComboBox combo in _controls)
					combo.DropDown -= OnDropDown;
			}
			base.Dispose(disposing);
		}
	}
}
