namespace Sage.PersistentStorage.Interfaces
{
	/// <summary>
	/// A forward-only result set: its column names, and the values of the current row.
	/// </summary>
	public interface IReader
	{
		int FieldCount { get; }

		string ColumnName(int index);

		/// <summary>Moves to the next row; false when there is none.</summary>
		bool Read();

		object GetValue(int index);
	}
}
