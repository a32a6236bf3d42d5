using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// A log that keeps its lines (written from any thread) until FlushCache writes them to its rich text box; the
	/// green ones (successes) only when asked.
	/// </summary>
	public class CachedLog : ILog
	{
		private readonly RichTextBoxLog _target;
		private readonly List<Tuple<int, string, bool, Color>> _lines = new List<Tuple<int, string, bool, Color>>();

		public CachedLog(RichTextBox richTextBox, bool silentMode)
		{
			_target = new RichTextBoxLog(richTextBox, silentMode);
		}

		public int IndentLevel { get; set; }

		public bool SilentMode
		{
			get { return _target.SilentMode; }
		}

		public void WriteLine(string text)
		{
			WriteLine(text, false, Color.Black);
		}

		public void WriteLine(string text, bool bold, Color color)
		{
			lock (_lines)
				_lines.Add(Tuple.Create(IndentLevel, text, bold, color));
		}

		public void FlushCache(bool displaySuccesses)
		{
			lock (_lines)
			{
				foreach (Tuple<int, string, bool, Color> line in _lines)
				{
					if (!displaySuccesses && line.Item4 == Color.Green)
						continue;
					_target.IndentLevel = line.Item1;
					_target.WriteLine(line.Item2, line.Item3, line.Item4);
				}
				_lines.Clear();
			}
		}

		public void ClearLog()
		{
			lock (_lines)
				_lines.Clear();
		}
	}
}
