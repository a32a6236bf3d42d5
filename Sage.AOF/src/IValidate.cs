using System.Data;

namespace Sage.AOF
{
	/// <summary>
	/// A component that validates a proposed column value and a changed row.
	/// </summary>
	public interface IValidate
	{
		void ValidateColumn(TaskSession session, DataRow row, DataColumn column, object proposedValue);
		void ValidateRow(TaskSession session, DataRow row);
	}
}
