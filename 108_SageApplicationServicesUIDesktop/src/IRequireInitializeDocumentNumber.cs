namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// A modeless window form that opens the document whose ID the OpenDocument message names.
	/// </summary>
	public interface IRequireInitializeDocumentNumber
	{
		string CurrentDocument { get; set; }
	}
}
