using System.Data;

namespace Sage.AOF
{
	/// <summary>
	/// A component that tells whether a column, or a column of one row, may not be changed.
	/// </summary>
	public interface IReadOnlyColumnCheck
	{
		bool IsColumnReadOnly(TaskSession session, DataColumn column);
		bool IsReadOnly(TaskSession session, DataRow row, DataColumn column);
	}
}
