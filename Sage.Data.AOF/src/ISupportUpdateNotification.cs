namespace Sage.Data.AOF
{
	/// <summary>
	/// A provider that reports each row it sends to the database, before and after.
	/// </summary>
	public interface ISupportUpdateNotification
	{
		event RowUpdatingHandler RowUpdating;
		event RowUpdatedHandler RowUpdated;
	}
}
