// Stand-in for Crystal Reports' export formats (CrystalDecisions.Shared.ExportFormatType): the one format that the
// product's report wrapper exports to.
namespace CrystalDecisions.Shared
{
	public enum ExportFormatType
	{
		PortableDocFormat
	}
}
