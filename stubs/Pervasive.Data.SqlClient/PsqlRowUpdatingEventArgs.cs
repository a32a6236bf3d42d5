// Stand-in for Pervasive.Data.SqlClient.PsqlRowUpdatingEventArgs.
using System.Data;
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public PsqlRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new PsqlCommand Command
		{
			get { return (PsqlCommand)base.Command; }
			set { base.Command = value; }
		}
	}
}
