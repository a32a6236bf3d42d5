using Sage.UI.AppShell;

namespace Sage.Logging.UI {
	/// <summary>
	/// The desktop's content window of a log viewer; the derived class makes the viewer form.
	/// </summary>
	[System.CLSCompliant(false)]
	public abstract class LogViewerDmcContentWindow : FormContentWindow {
	}
}
