// Stand-in for the product's data folder COM server (interop assembly Interop.tsDataFolder), which is
// not available here: the data folder interface, with the members its callers use.
namespace Interop.tsDataFolder
{
	public interface IDataFolder
	{
		/// <summary>The data folder the user opened last.</summary>
		string LastDataFolder { get; set; }

		/// <summary>True when the user wants the last data folder opened without being asked.</summary>
		bool UseLastDataFolder { get; }

		string GetCompanyName(string folder);

		bool ValidDataFolder(string folder);

		FolderType GetFolderType(string folder);
	}
}
