using System.Drawing;
using System.Xml.Linq;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// Writes each line to several logs at once; AppendFromXML writes the lines of a log given as XML (a Log element
	/// holding Entry elements, as CrystalReportUpgrader.GetLogAsXML gives it): successes green, failures red.
	/// </summary>
	public class LogBroadcaster : ILog
	{
		private readonly ILog[] _logs;
		private int _indentLevel;

		public LogBroadcaster(bool silentMode, ILog[] logs)
		{
			SilentMode = silentMode;
			_logs = logs;
		}

		public bool SilentMode { get; private set; }

		public int IndentLevel
		{
			get { return _indentLevel; }
			set
			{
				_indentLevel = value;
				foreach (ILog log in _logs)
					log.IndentLevel = value;
			}
		}

		public void WriteLine(string text)
		{
			foreach (ILog log in _logs)
				log.WriteLine(text);
		}

		public void WriteLine(string text, bool bold, Color color)
		{
			foreach (ILog log in _logs)
				log.WriteLine(text, bold, color);
		}

		public void ClearLog()
		{
			foreach (ILog log in _logs)
				log.ClearLog();
		}

		public void AppendFromXML(string xml)
		{
			foreach (XElement entry in XElement.Parse(xml).Elements("Entry"))
				WriteLine(entry.Value, false, (bool?)entry.Attribute("Success") == true ? Color.Green : Color.Red);
		}
	}
}
