using System.Data;

namespace Sage.AOF
{
	/// <summary>
	/// A component that checks a value proposed for a column of a row.
	/// </summary>
	public interface IValidValueColumnCheck
	{
		bool ValidValue(TaskSession session, DataRow row, DataColumn column, object proposedValue);
	}
}
