using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// Lets a panel stretch with its container, but no wider than a maximum width, so text in
	/// the panel wraps at a readable width on a wide page.
	/// </summary>
	public class PanelExtender : Component
	{
		private readonly Dictionary<Control, int> _maxWidths = new Dictionary<Control, int>();

		public PanelExtender(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Keeps <paramref name="control"/> as wide as its container allows, up to
		/// <paramref name="maxWidth"/> pixels.
		/// </summary>
		public void SetMaxWidth(Control control, int maxWidth)
		{
			if (!_maxWidths.ContainsKey(control))
			{
				control.ParentChanged += OnParentChanged;
				OnParentChanged(control, EventArgs.Empty);
			}
			_maxWidths[control] = maxWidth;
			Fit(control);
		}

		private void OnParentChanged(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			if (control.Parent != null)
			{
				control.Parent.Resize -= OnParentResize;
				control.Parent.Resize += OnParentResize;
			}
		}

		private void OnParentResize(object sender, EventArgs e)
		{
			foreach (Control control in ((Control)sender).Controls)
			{
				if (_maxWidths.ContainsKey(control))
				{
					Fit(control);
				}
			}
		}

		private void Fit(Control control)
		{
			if (control.Parent == null)
			{
				return;
			}
			int available = control.Parent.ClientSize.Width - control.Left - control.Parent.Padding.Right;
			control.Width = Math.Max(0, Math.Min(_maxWidths[control], available));
		}
	}
}
