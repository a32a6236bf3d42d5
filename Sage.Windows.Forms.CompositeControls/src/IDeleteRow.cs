using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A data manager that deletes rows; the reason tells why a row can't be deleted.
	/// </summary>
	public interface IDeleteRow
	{
		bool CanDeleteRow(DataRow row, out string reason);

		void DeleteRow(DataRow row);
	}
}
