/*
 * Handler signature for requests to show a diagnostic window, given DiagnosticGuiEventArgs.
 */
namespace Sage.DataMgmtCommon.Plugin
{
	public delegate void RequestDiagnosticGuiHandler(object sender, DiagnosticGuiEventArgs e);
}
