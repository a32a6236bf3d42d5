namespace Sage.UI.AppShell
{
	/// <summary>
	/// A window hosted in the shell's content area.
	/// </summary>
	public interface IContentWindow
	{
		void Initialize(IAppShell appshell);
		void InitializeWithArguments(IAppShell appshell, string arguments);
		string GetName();
		string GetDocumentName();
		int GetWindow();
		int GetIcon();
		void Show();
		void Hide();
		void Refresh();
		bool CanClose();
		bool CanHide();
		void Close();
	}
}
