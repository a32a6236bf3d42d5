// Stand-in for the product's data folder COM server (interop assembly Interop.tsDataFolder), which is
// not available here: the kinds of folder GetFolderType tells apart (callers drop the "eFT_" prefix).
namespace Interop.tsDataFolder
{
	public enum FolderType
	{
		eFT_Invalid,
		eFT_ControlFile
	}
}
