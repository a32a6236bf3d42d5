using System.Data;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// A view that a grid binds to and sorts by its column headers; it keeps the view it was made
	/// from, whose table hosts listen to.
	/// </summary>
	public class SortableDataView : DataView
	{
		private readonly DataView _underlyingDataView;

		public SortableDataView(DataView dataView)
			: base(dataView.Table, dataView.RowFilter, dataView.Sort, dataView.RowStateFilter)
		{
			_underlyingDataView = dataView;
		}

		/// <summary>The view this one was made from.</summary>
		public DataView UnderlyingDataView
		{
			get { return _underlyingDataView; }
		}
	}
}
