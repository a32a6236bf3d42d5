/*
 * Appends time-stamped lines to a text file, creating its folder first; one lock guards the
 * writer, so lines written from several threads never interleave, and after Close further lines
 * are dropped.
 */
using System;
using System.Drawing;
using System.IO;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// A log written to a text file, each line stamped with the time; lines from several threads are kept whole.
	/// </summary>
	public class TextFileLog : ILog
	{
		private readonly object _lock = new object();
		private StreamWriter _writer;

		public TextFileLog(string filename, bool silentMode)
		{
			Filename = filename;
			SilentMode = silentMode;
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			// The true argument appends, so earlier runs' lines are kept.
			_writer = new StreamWriter(filename, true);
		}

		public string Filename { get; private set; }

		public int IndentLevel { get; set; }

		public bool SilentMode { get; private set; }

		public void WriteLine(string text)
		{
			lock (_lock)
			{
				if (_writer == null)
					return;
				// Each indent level adds four spaces: IndentLevel 2 gives eight, and a negative
				// level gives none.
				_writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss}  {1}{2}", DateTime.Now, new string(' ', 4 * Math.Max(IndentLevel, 0)), text);
				// Flushing each line puts it in the file at once, without waiting for Close.
				_writer.Flush();
			}
		}

		public void WriteLine(string text, bool bold, Color color)
		{
			// Plain text holds no formatting, so bold and colour are dropped.
			WriteLine(text);
		}

		/// <summary>Empties the file.</summary>
		public void ClearLog()
		{
			lock (_lock)
			{
				_writer.Close();
				// False overwrites, which empties the file.
				_writer = new StreamWriter(Filename, false);
			}
		}

		public void Close()
		{
			lock (_lock)
			{
				if (_writer != null)
					_writer.Close();
				_writer = null;
			}
		}
	}
}
