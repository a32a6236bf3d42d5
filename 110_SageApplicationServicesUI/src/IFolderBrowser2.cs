namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// The data folder picker of the COM server tsDataFolderUI.DataFolder.
	/// </summary>
	public interface IFolderBrowser2
	{
		/// <summary>
		/// Lets the user pick a data folder he may open. dlgResult is 1 for OK, 2 for Cancel; a cancelled
		/// pick throws, with dlgResult set.
		/// </summary>
		string SelectDataFolder(int hParent, bool useFastControlFileReads, out int dlgResult);

		/// <summary>
		/// As SelectDataFolder, without checking that the user may open the folder.
		/// </summary>
		string SelectDataFolderWithoutAccessibilityCheck(int hParent, bool useFastControlFileReads, out int dlgResult);
	}
}
