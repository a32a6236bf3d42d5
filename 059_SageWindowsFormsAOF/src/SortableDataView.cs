using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// A view that a grid binds to and sorts by its column headers; it keeps the view it was made
	/// from, whose table hosts listen to. A column given a comparer by SetComparer sorts by that
	/// comparer: a DataView only sorts by its own comparison of values, so for such a column this
	/// view keeps its rows in the comparer's order and hands them out in that order.
	/// </summary>
	public class SortableDataView : DataView, IBindingList
	{
		private readonly DataView _underlyingDataView;
		private readonly Dictionary<string, IComparer> _comparers = new Dictionary<string, IComparer>();
		private List<DataRowView> _order;
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;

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

		/// <summary>Sorts the column by comparer, which compares the column's values, whenever the view is sorted by it.</summary>
		public void SetComparer(string columnName, IComparer comparer)
		{
			_comparers[columnName] = comparer;
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			_sortProperty = property;
			_sortDirection = direction;
			if (_comparers.ContainsKey(property.Name))
			{
				_order = _order ?? new List<DataRowView>();
				Sort = string.Empty;
				Reorder();
				base.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
				return;
			}
			_order = null;
			Sort = "[" + property.Name + "]" + (direction == ListSortDirection.Descending ? " DESC" : string.Empty);
		}

		void IBindingList.RemoveSort()
		{
			_sortProperty = null;
			_order = null;
			Sort = string.Empty;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		bool IBindingList.IsSorted
		{
			get { return _order != null || !string.IsNullOrEmpty(Sort); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { return _order != null || !string.IsNullOrEmpty(Sort) ? _sortProperty : null; }
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { return _sortDirection; }
		}

		object IList.this[int index]
		{
			get { return _order != null ? _order[index] : this[index]; }
			set { throw new System.NotSupportedException(); }
		}

		int IList.IndexOf(object value)
		{
			return _order != null ? _order.IndexOf(value as DataRowView) : ((IList)Enumerable.Range(0, Count).Select(i => this[i]).ToList()).IndexOf(value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _order != null ? _order.GetEnumerator() : base.GetEnumerator();
		}

		/// <summary>
		/// Rows added or removed take their place by the comparer; a changed row is shown anew where
		/// it stands.
		/// </summary>
		protected override void OnListChanged(ListChangedEventArgs e)
		{
			if (_order == null)
			{
				base.OnListChanged(e);
				return;
			}
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < Count)
			{
				base.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, _order.IndexOf(this[e.NewIndex])));
				return;
			}
			Reorder();
			base.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		private void Reorder()
		{
			IComparer comparer = _comparers[_sortProperty.Name];
			string column = _sortProperty.Name;
			int sign = _sortDirection == ListSortDirection.Descending ? -1 : 1;
			_order = Enumerable.Range(0, Count).Select(i => this[i])
				.OrderBy(v => v.Row[column], Comparer<object>.Create((x, y) => sign * comparer.Compare(x, y)))
				.ToList();
		}
	}
}
