namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The file format of a report export.
	/// </summary>
	public enum ExportFormatType
	{
		NoFormat,
		PortableDocFormat
	}
}
