// Stand-in for Pervasive.Data.SqlClient.PsqlDataAdapter.
using System.Data;
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlDataAdapter : DbDataAdapter
	{
		public PsqlDataAdapter(PsqlCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		/// <summary>
		/// Only RowUpdating is offered, while the real adapter also raises RowUpdated.
		/// </summary>
		public event PsqlRowUpdatingEventHandler RowUpdating;

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new PsqlRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			PsqlRowUpdatingEventHandler handler = RowUpdating;
			if (handler != null)
				handler(this, (PsqlRowUpdatingEventArgs)value);
		}
	}
}
