/*
 * Builds and shows a modal form in place of a standard message box, and Show returns the
 * DialogResult of the button that closed it. Create lays out a two-column table with the icon on
 * the left, a column of labels on the right and a row of buttons under both. ResultsOf turns the
 * MessageBoxButtons value into the buttons' results, and IconOf picks the system icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// A message box in the task-dialog style: a bold instruction above the message, the icon at
	/// the left, the message id below when the options ask for it, and buttons whose text the
	/// options may replace.
	/// </summary>
	public static class TaskMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, TaskMessageBoxOptions options, string instruction)
		{
			using (Form form = Create(text, caption, buttons, icon, options, instruction))
				return form.ShowDialog();
		}

		/// <summary>The dialog that Show shows.</summary>
		private static Form Create(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, TaskMessageBoxOptions options, string instruction)
		{
			// Null options act as defaults: no message id, and standard button text.
			options = options ?? new TaskMessageBoxOptions();
			Form form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
			TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(10) };
			Icon systemIcon = IconOf(icon);
			// A MessageBoxIcon with no match in IconOf leaves the left cell empty.
			if (systemIcon != null)
				layout.Controls.Add(new PictureBox { Image = systemIcon.ToBitmap(), Size = new Size(32, 32) }, 0, 0);
			FlowLayoutPanel texts = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
			if (!string.IsNullOrEmpty(instruction))
				texts.Controls.Add(new Label { Name = "instruction", Text = instruction, AutoSize = true, MaximumSize = new Size(400, 0), Font = new Font(form.Font, FontStyle.Bold) });
			texts.Controls.Add(new Label { Name = "text", Text = text, AutoSize = true, MaximumSize = new Size(400, 0) });
			if (options.ShowMessageId && !string.IsNullOrEmpty(options.MessageId))
				texts.Controls.Add(new Label { Name = "messageId", Text = options.MessageId, AutoSize = true, ForeColor = SystemColors.GrayText });
			layout.Controls.Add(texts, 1, 0);

			FlowLayoutPanel buttonPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
			DialogResult[] results = ResultsOf(buttons);
			// The panel flows right to left, so the buttons are added from the last result back.
			// For YesNoCancel, Cancel is added first and lands at the right, which reads Yes, No,
			// Cancel from left to right; Yes, the first result, becomes the Enter button.
			for (int i = results.Length - 1; i >= 0; i--)
			{
				string label;
				if (!options.ButtonLabels.TryGetValue(results[i], out label))
					label = results[i].ToString();
				Button button = new Button { Text = label, DialogResult = results[i], AutoSize = true };
				buttonPanel.Controls.Add(button);
				if (i == 0)
					form.AcceptButton = button;
			}
			// The first control added holds the last result, so Escape gives Cancel for OKCancel
			// and No for YesNo; with OK alone, one button serves both Enter and Escape.
			form.CancelButton = (IButtonControl)buttonPanel.Controls[0];
			layout.Controls.Add(buttonPanel, 0, 1);
			layout.SetColumnSpan(buttonPanel, 2);
			form.Controls.Add(layout);
			return form;
		}

		private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
				// OK, and any value not listed above, gives a single OK button.
				default: return new[] { DialogResult.OK };
			}
		}

		private static Icon IconOf(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return SystemIcons.Error;
				case MessageBoxIcon.Warning: return SystemIcons.Warning;
				case MessageBoxIcon.Question: return SystemIcons.Question;
				case MessageBoxIcon.Information: return SystemIcons.Information;
				default: return null;
			}
		}
	}
}
