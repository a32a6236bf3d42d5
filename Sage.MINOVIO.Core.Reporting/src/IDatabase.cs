namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A report's database.
	/// </summary>
	public interface IDatabase
	{
		IDatabaseTable[] DatabaseTables { get; }
	}
}
