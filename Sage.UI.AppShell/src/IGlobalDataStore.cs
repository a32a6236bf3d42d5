namespace Sage.UI.AppShell
{
	/// <summary>
	/// Key/value data shared across the shell and its clients.
	/// </summary>
	public interface IGlobalDataStore
	{
		void AddData(string ID, object data);
		void UpdateData(string ID, object data);
		object GetData(string ID);
		void RemoveData(string ID);
		bool Contains(string ID);
	}
}
