using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Holds the rows that a data list shows: the list's projection and the last change made to it.
	/// </summary>
	public interface IDataManager
	{
		DataView ListDataView { get; }

		DataChange LastDataChange { get; }
	}
}
