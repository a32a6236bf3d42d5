namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task that opens a document given when it is created.
	/// </summary>
	public interface IDocumentBasedTask
	{
		void Initialize(IAppShell appShell, string document);
	}
}
