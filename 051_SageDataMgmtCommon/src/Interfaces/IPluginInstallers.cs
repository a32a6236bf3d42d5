using Sage.Installation.StateMachine;
using Sage.Parser;

namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// Creates a server plugin's installations for the installation command.
	/// </summary>
	public interface IPluginInstallers
	{
		BaseInstallation CreateDatabaseInstallation(CoreParser parser, IInstallationGui installationGui);

		BaseInstallation CreateServerInstallation(CoreParser parser, IInstallationGui installationGui);

		BaseInstallation CreateEnterpriseInstallation(CoreParser parser, IInstallationGui installationGui);
	}
}
