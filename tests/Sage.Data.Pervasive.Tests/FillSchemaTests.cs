/*
 * Checks that the provider's Fill, with FillSchemaInfo on, sets primary keys, AllowDBNull and
 * MaxLength on the columns of an already-shaped data set from the metadata of a SQLite company
 * database. It also checks that the metadata loader matches names in any case and returns null for
 * unknown tables and fields. SetUp writes the database into a new temp folder and makes that
 * folder the current accounting company. TearDown drops the provider's connections to the folder
 * before deleting it.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using NUnit.Framework;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.MetaData;

namespace Sage.Data.Pervasive.Tests
{
	/// <summary>
	/// The Pervasive provider's schema fill, with its metadata read by tsMetaData's loader from the
	/// company database the test makes.
	/// </summary>
	[TestFixture]
	public class FillSchemaTests
	{
		/// <summary>
		/// Sends the data accessor to the provider type named in Provider, with the company folder
		/// as its connection string.
		/// </summary>
		private class CompanyConnection : IConnectionInfo
		{
			public string ConnectionString { get; set; }

			public string Provider
			{
				get { return "Sage.Data.Pervasive.PervasiveAccessProvider, Sage.Data.Pervasive"; }
			}
		}

		private string _folder;
		private CompanyConnection _connection;

		[SetUp]
		public void MakeCompany()
		{
			// A fresh GUID-named folder per test keeps runs from sharing a database.
			_folder = Path.Combine(Path.GetTempPath(), "company-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(_folder, "Pervasive.db")))
			{
				db.Open();
				SqliteCommand create = db.CreateCommand();
				// Code and Branch form a composite key. Name is NOT NULL with a length of 30, City
				// allows nulls, and the second row has a null City.
				create.CommandText = "CREATE TABLE Vendor (Code VARCHAR(10) NOT NULL, Branch INTEGER NOT NULL, Name VARCHAR(30) NOT NULL, City TEXT, PRIMARY KEY (Code, Branch));"
					+ "INSERT INTO Vendor VALUES ('ACME', 1, 'Acme', 'Oslo'); INSERT INTO Vendor VALUES ('ACME', 2, 'Acme Bergen', NULL);";
				create.ExecuteNonQuery();
			}
			_connection = new CompanyConnection { ConnectionString = "Data Source=" + _folder };
			// The company the process works on now, whose tables the metadata loader describes.
			CurrentConnectionInfo.SetAccountingInfo(new AccountingConnectionInfo(_folder, "user", "password"));
		}

		[TearDown]
		public void RemoveCompany()
		{
			// Connections to the folder are released before the folder itself is deleted.
			new DataAccessor(_connection).Provider.RemoveConnections(_connection.ConnectionString);
			Directory.Delete(_folder, true);
		}

		[Test]
		public void FillWithSchemaInfoTakesKeysNullsAndLengthsFromTheMetadata()
		{
			// The provider fills a data set that already holds the table, as a typed data set does.
			DataSet data = new DataSet();
			DataTable vendor = data.Tables.Add("Vendor");
			vendor.Columns.Add("Code", typeof(string));
			vendor.Columns.Add("Branch", typeof(long));
			vendor.Columns.Add("Name", typeof(string));
			vendor.Columns.Add("City", typeof(string));

			FillVendor(data, "SELECT * FROM Vendor");

			Assert.AreEqual(2, vendor.Rows.Count);
			// Both key columns come back in the order of the table's PRIMARY KEY clause.
			Assert.AreEqual(new[] { vendor.Columns["Code"], vendor.Columns["Branch"] }, vendor.PrimaryKey);
			Assert.IsFalse(vendor.Columns["Name"].AllowDBNull);
			Assert.IsTrue(vendor.Columns["City"].AllowDBNull);
			Assert.AreEqual(new[] { 10, 30 }, new[] { vendor.Columns["Code"].MaxLength, vendor.Columns["Name"].MaxLength });
		}

		[Test]
		public void FillOfSomeColumnsSetsTheirsAndLeavesTheKeyOff()
		{
			DataSet data = new DataSet();
			DataTable vendor = data.Tables.Add("Vendor");
			vendor.Columns.Add("Code", typeof(string));
			vendor.Columns.Add("Name", typeof(string));

			FillVendor(data, "SELECT Code, Name FROM Vendor");

			Assert.AreEqual(2, vendor.Rows.Count);
			// Only Code is read of the two key columns, so no key is set, while Name still gets
			// its null rule and length.
			CollectionAssert.IsEmpty(vendor.PrimaryKey, "Branch, half of the key, was not read");
			Assert.IsFalse(vendor.Columns["Name"].AllowDBNull);
			Assert.AreEqual(30, vendor.Columns["Name"].MaxLength);
		}

		private void FillVendor(DataSet data, string selectText)
		{
			// Follows the provider's sequence: take a connection from it, apply the command text
			// through it, build its adapter, fill, and release the connection in finally even if
			// Fill throws.
			DataAccessProvider provider = new DataAccessor(_connection).Provider;
			provider.FillSchemaInfo = true;
			IDbConnection connection = provider.GetConnection();
			try
			{
				IDbCommand select = connection.CreateCommand();
				provider.ApplyCommandInfo(select, selectText);
				IDbDataAdapter adapter = provider.GetDataAdapter(select, false);
				// The adapter names its result "Table"; the mapping sends the rows into the
				// prepared Vendor table instead of a new one.
				adapter.TableMappings.Add("Table", "Vendor");
				provider.Fill(data, adapter);
			}
			finally
			{
				provider.ReleaseConnection(connection);
			}
		}

		[Test]
		public void LoaderFindsFieldsInAnyCaseAndGivesNullForAnUnknownTableOrField()
		{
			MetaDataLoader loader = new MetaDataLoader();

			IDataField name = loader.GetMetaDataField("Vendor.name");
			// "Vendor.name" finds the field Name although the case differs.
			Assert.AreEqual(new object[] { "Name", typeof(string), 30 }, new object[] { name.ColumnName, name.DataType, name.FieldLength });
			Assert.IsNull(loader.GetMetaDataField("Vendor.Phone"));
			// An unknown table gives null rather than an exception.
			Assert.IsNull(loader.GetMetaData("Customer", MetaDataLoader.ConnectionType.Accounting));
		}
	}
}
