namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// A data-management server plugin, found by PluginMgrFactory.
	/// </summary>
	public interface IServerPlugin
	{
		string PluginTypeId { get; }

		string Description { get; }

		IPluginInstallers CreateInstallers();

		ISSVChecks CreateSSVChecks();
	}
}
