namespace Sage.Windows.Forms.DataMgmt.Utils
{
	/// <summary>
	/// A threaded dialog that lists text: AddMessage adds a line, AppendMessage adds to the last one.
	/// </summary>
	public interface IThreadedTextWindow
	{
		void AddMessage(string message);

		void AppendMessage(string message);

		void ClearMessages();
	}
}
