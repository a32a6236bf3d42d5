using System.Collections.Specialized;

namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// The window that lists diagnostic text.
	/// </summary>
	public interface IDiagnosticGui
	{
		void ShowDiagnosticWindow(string title, StringCollection text);
	}
}
