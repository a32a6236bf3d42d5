using System.Drawing;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A log of the report upgrades and searches: lines, indented by IndentLevel, that may be bold or coloured.
	/// A silent log is not shown to a user.
	/// </summary>
	public interface ILog
	{
		int IndentLevel { get; set; }

		bool SilentMode { get; }

		void WriteLine(string text);

		void WriteLine(string text, bool bold, Color color);

		void ClearLog();
	}
}
