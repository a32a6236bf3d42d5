using System;
using System.Data;
using Sage.Windows.Forms.AOF;

namespace JallaNor.QueryBuilder
{
	/// <summary>The rows a query gave: the entity's DataSet and a sortable view of its rows that match the criteria.</summary>
	public class EntityRefreshEventArgs : EventArgs
	{
		public EntityRefreshEventArgs(DataSet entity, SortableDataView view)
		{
			Entity = entity;
			View = view;
		}

		public DataSet Entity { get; private set; }

		public SortableDataView View { get; private set; }
	}
}
