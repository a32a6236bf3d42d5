namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// Where a report export goes.
	/// </summary>
	public enum ExportDestinationType
	{
		NoDestination,
		Disk
	}
}
