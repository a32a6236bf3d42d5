/*
 * Handler signature for requests to show an installation window, given InstallationGuiEventArgs.
 */
namespace Sage.DataMgmtCommon.Plugin
{
	public delegate void RequestInstallationGuiHandler(object sender, InstallationGuiEventArgs e);
}
