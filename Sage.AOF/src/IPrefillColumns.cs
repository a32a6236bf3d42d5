using System.Data;

namespace Sage.AOF
{
	/// <summary>
	/// A component (named in the Components metadata) that fills columns after a trigger column changes.
	/// </summary>
	public interface IPrefillColumns
	{
		void Prefill(TaskSession session, DataRow row, DataColumn column);
	}
}
