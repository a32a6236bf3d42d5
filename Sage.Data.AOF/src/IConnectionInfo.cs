namespace Sage.Data.AOF
{
	/// <summary>
	/// Where a DataAccessor reads and writes: the connection string and the DataAccessProvider
	/// class (an assembly-qualified type name) that talks to that kind of database.
	/// </summary>
	public interface IConnectionInfo
	{
		string ConnectionString { get; }
		string Provider { get; }
	}
}
