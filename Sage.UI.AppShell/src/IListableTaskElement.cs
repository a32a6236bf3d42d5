namespace Sage.UI.AppShell
{
	/// <summary>
	/// A catalog element that may be hidden from the lists.
	/// </summary>
	public interface IListableTaskElement
	{
		bool Visible { get; }
		bool Enabled { get; }
	}
}
