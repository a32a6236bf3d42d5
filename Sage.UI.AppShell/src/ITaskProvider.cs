namespace Sage.UI.AppShell
{
	/// <summary>
	/// Supplies the root elements of the task catalog (named by the shell's CatalogProviderInfo).
	/// </summary>
	public interface ITaskProvider
	{
		void Iniitialize(IAppShell appshell);
		ITaskElements Tasks { get; }
	}
}
