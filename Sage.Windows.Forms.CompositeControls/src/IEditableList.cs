using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A data list whose rows are edited through its data manager: after a row is added, saved or
	/// deleted it is refreshed with the manager's latest projection and change.
	/// </summary>
	public interface IEditableList
	{
		void RefreshList(DataView view, DataChange dataChanged);

		void AddAndSelectRow(DataRow row);
	}
}
