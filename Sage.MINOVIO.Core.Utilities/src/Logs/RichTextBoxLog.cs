using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// A log shown in a rich text box: each line indented by IndentLevel, bold or coloured as asked. It may be written
	/// from any thread; a silent log writes nothing.
	/// </summary>
	public class RichTextBoxLog : ILog
	{
		private const string INDENT = "    ";
		private readonly RichTextBox _richTextBox;

		public RichTextBoxLog(RichTextBox richTextBox, bool silentMode)
		{
			_richTextBox = richTextBox;
			SilentMode = silentMode;
		}

		public int IndentLevel { get; set; }

		public bool SilentMode { get; set; }

		public void WriteLine(string text)
		{
			WriteLine(text, false, Color.Black);
		}

		public void WriteLine(string text, bool bold, Color color)
		{
			if (SilentMode)
				return;
			string line = string.Concat(System.Linq.Enumerable.Repeat(INDENT, Math.Max(IndentLevel, 0))) + text + Environment.NewLine;
			OnUIThread(() =>
			{
				_richTextBox.SelectionStart = _richTextBox.TextLength;
				_richTextBox.SelectionLength = 0;
				_richTextBox.SelectionColor = color;
				_richTextBox.SelectionFont = new Font(_richTextBox.Font, bold ? FontStyle.Bold : FontStyle.Regular);
				_richTextBox.AppendText(line);
			});
		}

		public void ClearLog()
		{
			OnUIThread(() => _richTextBox.Clear());
		}

		private void OnUIThread(Action action)
		{
			if (_richTextBox.IsHandleCreated && _richTextBox.InvokeRequired)
				_richTextBox.Invoke(action);
			else
				action();
		}
	}
}
