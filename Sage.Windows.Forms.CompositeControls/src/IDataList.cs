using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// A control that lists the rows of a data manager and tells which one the user selected.
	/// </summary>
	public interface IDataList
	{
		void Initialize(IDataManager dataManager);

		long RowCount();

		void SelectRow(DataRow row);

		DataRow SelectedRow { get; }

		event SelectionEventHandler SelectionChanged;
	}
}
