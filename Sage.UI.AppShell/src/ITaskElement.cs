namespace Sage.UI.AppShell
{
	/// <summary>
	/// An element of the shell's task catalog (task, folder, policy) created from task XML and
	/// initialized by the shell.
	/// </summary>
	public interface ITaskElement
	{
		void Initialize(IAppShell appshell);
		void InitializeFromXml(IAppShell appshell, string xmlTaskDefinition);
		string Xml { get; }
	}
}
