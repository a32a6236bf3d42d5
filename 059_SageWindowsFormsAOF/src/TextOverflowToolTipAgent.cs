using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Shows a control's whole text in the ToolTip when the text is wider than the control, and no
	/// tip when it fits; the tip follows every change of the text.
	/// </summary>
	public class TextOverflowToolTipAgent : Agent
	{
		private readonly List<Control> _controls = new List<Control>();

		public string InstanceName { get; set; }

		/// <summary>The tool tip that shows the text; the host's own.</summary>
		public ToolTip ToolTip { get; set; }

		/// <summary>The controls to watch, added before activation.</summary>
		public List<Control> Controls
		{
			get { return _controls; }
		}

		protected override void OnActivate()
		{
			foreach (Control control in _controls)
			{
				control.TextChanged += OnChanged;
				control.SizeChanged += OnChanged;
				UpdateTip(control);
			}
		}

		private void OnChanged(object sender, EventArgs e)
		{
			UpdateTip((Control)sender);
		}

		private void UpdateTip(Control control)
		{
			if (ToolTip == null)
				return;
			int textWidth = TextRenderer.MeasureText(control.Text, control.Font).Width;
			ToolTip.SetToolTip(control, textWidth > control.ClientSize.Width ? control.Text : null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (Control control in _controls)
				{
					control.TextChanged -= OnChanged;
					control.SizeChanged -= OnChanged;
				}
			}
			base.Dispose(disposing);
		}
	}
}
