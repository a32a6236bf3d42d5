using System.Collections.Specialized;
using System.Data;

namespace Sage.Windows.Forms.ELNETIA.Controls
{
	/// <summary>
	/// Supplies the lookup list of a drop-down grid: its rows, which columns show, the value and
	/// display members, exact lookup and requery.
	/// </summary>
	public interface IListDataProvider
	{
		DataTable GridDataSource { get; }
		StringCollection ColumnHeadings { get; }
		StringCollection HiddenColumns { get; }
		string DefaultValueMember { get; }
		string DefaultDisplayMember { get; }
		bool FindExact(string text, out string value);
		DataRow GetRow(object value);
		void Requery();
	}
}
