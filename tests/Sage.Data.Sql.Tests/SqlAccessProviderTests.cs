/*
 * Tests SqlAccessProvider where no SQL Server answers: connections point at port 1 of localhost.
 * The Provider subclass keeps the adapter whose write commands are built, so the test can inspect
 * them after GetDataAdapter fails on reading parameters. The UTC test fills the provider's private
 * UTC column list by reflection, so converting a table never queries the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using NUnit.Framework;
using Sage.Data.Sql;

namespace Sage.Data.Sql.Tests
{
	[TestFixture]
	public class SqlAccessProviderTests
	{
		/// <summary>The provider, keeping the adapter whose update commands it builds.</summary>
		private class Provider : SqlAccessProvider
		{
			public IDbDataAdapter Adapter;

			protected override void BuildUpdateCommands(IDbDataAdapter adapter)
			{
				// The adapter is stored before the base call so the test can still reach it when a
				// later step throws.
				Adapter = adapter;
				base.BuildUpdateCommands(adapter);
			}
		}

		[Test]
		public void AnUpdateAdapterGetsTheWriteProceduresOfItsSelectProcedure()
		{
			// No SQL Server here: nothing listens on this port, so the procedures' parameters can't be read.
			Provider provider = new Provider { ConnectionString = "Data Source=localhost,1;Connect Timeout=1" };
			IDbCommand select = new SqlConnection(provider.ConnectionString).CreateCommand();
			IDbCommand text = new SqlConnection(provider.ConnectionString).CreateCommand();
			provider.ApplyCommandInfo(select, "Filter__SelectByFilterReferenceName");
			// A bare procedure name becomes a StoredProcedure command, while text starting with
			// EXEC stays a Text command.
			provider.ApplyCommandInfo(text, "EXEC [GetUniqueIndexes] 'Filter'");

			Assert.Throws<SqlException>(() => provider.GetDataAdapter(select, true), "the parameters are read from the server");

			Assert.That(select.CommandType, Is.EqualTo(CommandType.StoredProcedure));
			Assert.That(text.CommandType, Is.EqualTo(CommandType.Text));
			IDbCommand[] writes = { provider.Adapter.InsertCommand, provider.Adapter.UpdateCommand, provider.Adapter.DeleteCommand };
			// Write procedure names come from the select name's part before "__" plus _INSERT,
			// _UPDATE or _DELETE, e.g. "Filter" gives "Filter_INSERT".
			Assert.That(new[] { writes[0].CommandText, writes[1].CommandText, writes[2].CommandText }, Is.EqualTo(new[] { "Filter_INSERT", "Filter_UPDATE", "Filter_DELETE" }));
			foreach (IDbCommand write in writes)
			{
				Assert.That(write.CommandType, Is.EqualTo(CommandType.StoredProcedure));
				// The write commands share the select command's connection.
				Assert.That(write.Connection, Is.SameAs(select.Connection));
			}
		}

		[Test]
		public void AUtcColumnHoldingNullIsPassedOver()
		{
			// No SQL Server here: the UTC column list stands as if loaded, and the lookup gets an unopened pooled connection.
			Provider provider = new Provider { ConnectionString = "Data Source=localhost,1;Initial Catalog=Utc" };
			SqlConnection connection = new SqlConnection(provider.ConnectionString);
			provider.ReleaseConnection(connection);
			// Marking the list as loaded keeps the provider from querying the server for it.
			typeof(SqlAccessProvider).GetField("utcTableAndColumnsLoaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(provider, true);
			SortedDictionary<string, List<string>> utcColumns = (SortedDictionary<string, List<string>>)typeof(SqlAccessProvider).GetField("utcTableAndColumns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			lock (utcColumns)
				utcColumns[connection.ConnectionString + Environment.NewLine + "Job"] = new List<string> { "Stamp" };
			DataTable table = new DataTable("Job");
			table.Columns.Add("Stamp", typeof(DateTime));
			table.Rows.Add(new DateTime(2020, 1, 2, 3, 4, 5));
			table.Rows.Add(DBNull.Value);
			table.AcceptChanges();

			provider.ApplyUTCDateTimeProperty(table);

			// DateTime equality ignores Kind, so this checks only that the time was not shifted.
			Assert.That(table.Rows[0]["Stamp"], Is.EqualTo(new DateTime(2020, 1, 2, 3, 4, 5)));
			Assert.That(table.Rows[1].IsNull("Stamp"), Is.True);
			// No changes means the conversion left both rows Unchanged, including the null row,
			// which it passes over.
			Assert.That(table.GetChanges(), Is.Null);
		}
	}
}
