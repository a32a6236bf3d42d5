namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The kind of a report table's database connection.
	/// </summary>
	public enum ConnectionInfoType
	{
		CrConnectionTypeUnknown
	}
}
