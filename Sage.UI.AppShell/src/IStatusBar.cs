namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's status bar.
	/// </summary>
	public interface IStatusBar
	{
		string Text { get; set; }
		void ShowProgress(string text, int minimum, int maximum, int value, int step);
		void IncrementProgress();
	}
}
