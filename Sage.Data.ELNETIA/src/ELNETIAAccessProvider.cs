using System;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using Sage.Configuration;
using System.Data.Common;
using Sage.Data.AOF;
using Sage.Data.ELNETIA.Connect;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The data-access provider of ELNETIA company data (AccountingConnectionInfo.Provider): its
	/// connections are tsDbConnections, whose commands run stored-procedure call strings.
	/// </summary>
	public class ELNETIAAccessProvider : DataAccessProvider
	{
		protected override IDbConnection CreateConnection(string connectionString)
		{
			tsDbConnection connection = new tsDbConnection(connectionString);
			ConnectionPool.Add(connection);
			return connection;
		}

		protected override IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand)
		{
			return new tsDbDataAdapter((DbCommand)selectCommand);
		}

		/// <summary>
		/// A select procedure X has its writes beside it as X_INSERT, X_UPDATE and X_DELETE; their call
		/// strings' [!Type:Column:Default|Original:@Name] give each parameter its column and row version.
		/// </summary>
		protected override void BuildUpdateCommands(IDbDataAdapter adapter)
		{
			Match select = Regex.Match(adapter.SelectCommand.CommandText.Trim(), @"^call\s+([^;]*);([^;]*);([A-Za-z_][A-Za-z0-9_]*)", RegexOptions.IgnoreCase);
			if (!select.Success)
			{
				return;
			}
			adapter.InsertCommand = WriteCommand(adapter.SelectCommand, select, "_INSERT");
			adapter.UpdateCommand = WriteCommand(adapter.SelectCommand, select, "_UPDATE");
			adapter.DeleteCommand = WriteCommand(adapter.SelectCommand, select, "_DELETE");
		}

		private static IDbCommand WriteCommand(IDbCommand selectCommand, Match select, string suffix)
		{
			MethodInfo method = tsDbCommand.FindMethod(PathRegistrar.ResolveUrl(select.Groups[1].Value.Trim()), select.Groups[2].Value.Trim(), select.Groups[3].Value + suffix, -1);
			StoredProcedureCallAttribute call = (StoredProcedureCallAttribute)Attribute.GetCustomAttribute(method, typeof(StoredProcedureCallAttribute));
			IDbCommand command = selectCommand.Connection.CreateCommand();
			command.CommandText = call.CallString;
			command.Transaction = selectCommand.Transaction;
			foreach (Match token in Regex.Matches(call.CallString, @"\[!([^\]]*)\]"))
			{
				string[] parts = token.Groups[1].Value.Split(':');
				IDbDataParameter parameter = command.CreateParameter();
				parameter.ParameterName = parts[parts.Length - 1];
				parameter.SourceColumn = parts.Length == 4 ? parts[1] : parameter.ParameterName.TrimStart('@');
				parameter.SourceVersion = parts.Length == 4 && parts[2] == "Original" ? DataRowVersion.Original : DataRowVersion.Current;
				command.Parameters.Add(parameter);
			}
			return command;
		}
	}
}
