namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// A COM dialog whose window title can be set.
	/// </summary>
	public interface ISetWindowText
	{
		string Text { get; set; }
	}
}
