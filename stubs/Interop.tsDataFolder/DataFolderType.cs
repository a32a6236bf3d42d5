// Stand-in for the product's data folder COM server (interop assembly Interop.tsDataFolder), which is
// not available here: the kinds of data folder that the company list records.
namespace Interop.tsDataFolder
{
	public enum DataFolderType
	{
		ControlFile,
		dotNET
	}
}
