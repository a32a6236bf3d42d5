namespace Sage.UI.AppShell
{
	/// <summary>
	/// A policy that can be evaluated for a folder.
	/// </summary>
	public interface ITaskFolderPolicy
	{
		bool ValueForFolder { get; }
	}
}
