// Stand-in for the product's control file COM server (interop assembly Interop.tsGoldControlFile),
// which is not available here: the custom descriptions of a company's control file.
using Interop.tsDataConnection;

namespace Interop.tsGoldControlFile
{
	public interface ICustomDescriptions
	{
		/// <summary>The connection to the data folder whose control file is read.</summary>
		IDataConnection DataConnection { get; set; }

		/// <summary>The company's own description of a field of a section; empty when it has none.</summary>
		string Description(short fieldNumber, short sectionNumber);
	}
}
