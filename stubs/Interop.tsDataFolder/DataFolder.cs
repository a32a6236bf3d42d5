// Stand-in for the product's data folder COM server (interop assembly Interop.tsDataFolder), which is
// not available here: the coclass interface of DataFolderClass ("new DataFolder()" creates one).
using System.Runtime.InteropServices;

namespace Interop.tsDataFolder
{
	[ComImport]
	[Guid("5D0C1E37-8F2A-4C61-9B0E-3A7D2C4F1B01")]
	[CoClass(typeof(DataFolderClass))]
	public interface DataFolder : IDataFolder
	{
		/// <summary>The company name, folder description and kind of a data folder.</summary>
		void GetDataFolderInformationExclusive(string folder, out string companyName, out string description, out DataFolderType folderType, bool exclusive);

		void SetDataFolderDescription(string folder, string description);
	}
}
