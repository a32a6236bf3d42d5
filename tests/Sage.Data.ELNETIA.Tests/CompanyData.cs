using System;
using System.Data;
using System.IO;

namespace Sage.Data.ELNETIA.Tests
{
	/// <summary>A company data folder made for a test, with its database opened through the data layer.</summary>
	internal static class CompanyData
	{
		public static tsDbConnection Open(params string[] sql)
		{
			string folder = Path.Combine(Path.GetTempPath(), "elnetia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			tsDbConnection connection = new tsDbConnection("dbq=" + folder + ";uid=ann;pwd=pw");
			connection.Open();
			foreach (string text in sql)
			{
				Call(connection, text);
			}
			return connection;
		}

		/// <summary>The call string that a stored procedure is tagged with.</summary>
		public static string CallOf(Type type, string procedure)
		{
			return ((StoredProcedureCallAttribute)Attribute.GetCustomAttribute(type.GetMethod(procedure), typeof(StoredProcedureCallAttribute))).CallString;
		}

		public static DataSet Call(tsDbConnection connection, string text, params object[] namesAndValues)
		{
			tsDbCommand command = (tsDbCommand)connection.CreateCommand();
			command.CommandText = text;
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				command.Parameters.Add(new tsDbDataParameter((string)namesAndValues[i], namesAndValues[i + 1]));
			}
			int recordsAffected;
			return (DataSet)command.Execute(out recordsAffected);
		}
	}
}
