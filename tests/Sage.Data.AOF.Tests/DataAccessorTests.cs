/*
 * Runs the data accessor against a company folder made for each test. SetUp writes a SQLite file
 * named Pervasive.db, holding three vendors, into a new temp folder, and the connection names the
 * Pervasive provider and gives only that folder. Queries take their parameters from a WorkingSet.
 * The tests cover reading, writing a changed table back, detecting a conflicting change, and
 * rolling back a transaction. TearDown asks the provider to remove its connections for the folder
 * before the folder is deleted.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using NUnit.Framework;
using Sage.AOF;

namespace Sage.Data.AOF.Tests
{
	/// <summary>
	/// The data accessor over the Pervasive provider, on a company data folder the test makes.
	/// </summary>
	[TestFixture]
	public class DataAccessorTests
	{
		/// <summary>
		/// The provider is given as an assembly-qualified name: the type name, then the assembly
		/// name after the comma.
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
			_folder = Path.Combine(Path.GetTempPath(), "company-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(_folder, "Pervasive.db")))
			{
				db.Open();
				SqliteCommand create = db.CreateCommand();
				create.CommandText = "CREATE TABLE Vendor (Id INTEGER PRIMARY KEY, Name TEXT, City TEXT);"
					+ "INSERT INTO Vendor VALUES (1, 'Acme', 'Oslo'); INSERT INTO Vendor VALUES (2, 'Brick', 'Bergen');"
					+ "INSERT INTO Vendor VALUES (3, 'Crane', 'Oslo');";
				create.ExecuteNonQuery();
			}
			_connection = new CompanyConnection { ConnectionString = "Data Source=" + _folder };
		}

		[TearDown]
		public void RemoveCompany()
		{
			new DataAccessor(_connection).Provider.RemoveConnections(_connection.ConnectionString);
			Directory.Delete(_folder, true);
		}

		private WorkingSet City(string city)
		{
			WorkingSet parameters = new WorkingSet();
			parameters.AddValue("@City", city);
			return parameters;
		}

		private const string VendorsOfCity = "SELECT Id, Name, City FROM Vendor WHERE City = @City ORDER BY Id";

		[Test]
		public void CommandWithWorkingSetParametersReturnsRows()
		{
			// Oslo holds Ids 1 and 3, so ORDER BY Id puts Crane second.
			DataTable vendors = new DataAccessor(_connection).GetDataTable(VendorsOfCity, City("Oslo"));
			Assert.AreEqual(2, vendors.Rows.Count);
			Assert.AreEqual("Crane", vendors.Rows[1]["Name"]);
		}

		[Test]
		public void UpdateSendsDeletesChangesAndNewRows()
		{
			DataAccessor accessor = new DataAccessor(_connection);
			DataTable vendors = accessor.GetDataTable(VendorsOfCity, City("Oslo"));
			// The table is named Vendor before the update so the update knows which table to
			// write.
			vendors.TableName = "Vendor";
			// With a key, the Pervasive provider rewrites the delete into a literal-key WHERE.
			vendors.PrimaryKey = new[] { vendors.Columns["Id"] };
			vendors.Rows[0]["Name"] = "Acme AS";
			// Crane (Id 3) is deleted and Drill (Id 4) is added, so after the update Oslo holds
			// Acme AS and Drill, in Id order.
			vendors.Rows[1].Delete();
			vendors.Rows.Add(4L, "Drill", "Oslo");
			accessor.UpdateFromDataTable(null, VendorsOfCity, vendors, City("Oslo"));

			DataTable now = accessor.GetDataTable(VendorsOfCity, City("Oslo"));
			Assert.AreEqual(new object[] { "Acme AS", "Drill" }, new[] { now.Rows[0]["Name"], now.Rows[1]["Name"] });
		}

		[Test]
		public void UpdateOfARowChangedSinceItWasReadRaisesTheConflict()
		{
			DataAccessor accessor = new DataAccessor(_connection);
			DataTable mine = accessor.GetDataTable(VendorsOfCity, City("Bergen"));
			mine.TableName = "Vendor";
			// The row is changed behind the table's back, so the Name the table read no longer
			// matches what is in the database.
			accessor.ExecuteNonQueryCommand("UPDATE Vendor SET Name = 'Other' WHERE Id = 2");

			mine.Rows[0]["Name"] = "Mine";
			DataConflictException conflict = Assert.Throws<DataConflictException>(
				() => accessor.UpdateFromDataTable(null, VendorsOfCity, mine, City("Bergen")));
			// The exception carries the row that failed, and the database keeps the other writer's
			// value.
			Assert.AreSame(mine.Rows[0], conflict.Row);
			Assert.AreEqual("Other", accessor.GetDataTable(VendorsOfCity, City("Bergen")).Rows[0]["Name"]);
		}

		[Test]
		public void RolledBackTransactionLeavesNoChange()
		{
			DataAccessor accessor = new DataAccessor(_connection);
			// The delete and the reads all run inside the transaction, so the first read sees no
			// Oslo rows, and after the rollback both come back.
			accessor.BeginTransaction();
			accessor.DeleteFromDataTable("DELETE FROM Vendor WHERE City = @City", City("Oslo"));
			Assert.AreEqual(0, accessor.GetDataTable(VendorsOfCity, City("Oslo")).Rows.Count);
			accessor.RollbackTransaction();
			Assert.AreEqual(2, accessor.GetDataTable(VendorsOfCity, City("Oslo")).Rows.Count);
		}
	}
}
