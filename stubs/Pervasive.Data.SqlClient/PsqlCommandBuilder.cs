// Stand-in for Pervasive.Data.SqlClient.PsqlCommandBuilder: builds a PsqlDataAdapter's insert,
// update and delete commands from its select command.
using System.Data;
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlCommandBuilder : DbCommandBuilder
	{
		public PsqlCommandBuilder(PsqlDataAdapter adapter)
		{
			DataAdapter = adapter;
		}

		/// <summary>
		/// This is empty in this stub, whereas the real builder sets each parameter's provider type
		/// from the schema row.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return "@" + parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal;
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			PsqlDataAdapter psqlAdapter = (PsqlDataAdapter)adapter;
			if (psqlAdapter == DataAdapter)
				psqlAdapter.RowUpdating -= Handler;
			else
				psqlAdapter.RowUpdating += Handler;
		}

		private void Handler(object sender, PsqlRowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}
	}
}
