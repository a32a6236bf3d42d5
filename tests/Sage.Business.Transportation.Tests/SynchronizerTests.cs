/*
 * Runs the synchronizer and the migrator between two company folders, each holding a database file
 * made with direct SQL, using a map that Map() builds as XML. The map names FolderConnection as
 * each database's type, with the folder as the database name, and names UpperCase as the
 * transformer for City, so target cities come out upper-case. Ready() calls Initialize and then
 * Setup before any Execute. Migrate adds a source query, a conflict query and a conflict choice,
 * then runs Setup and Execute with a progress holder. SetUp makes fresh folders for each test, and
 * TearDown removes the provider's connections to them before deleting them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using NUnit.Framework;
using Sage.Data.AOF;

namespace Sage.Business.Transportation.Tests
{
	/// <summary>
	/// The map names this type as a Database's DatabaseType: Setup creates it with the database name, here a company
	/// data folder read through the Pervasive provider (SQLite stand-in).
	/// </summary>
	public class FolderConnection : IConnectionInfo
	{
		private readonly string _folder;

		public FolderConnection(string folder)
		{
			_folder = folder;
		}

		public string ConnectionString
		{
			get { return "Data Source=" + _folder; }
		}

		public string Provider
		{
			get { return "Sage.Data.Pervasive.PervasiveAccessProvider, Sage.Data.Pervasive"; }
		}
	}

	/// <summary>A transformer the map names by "Type, Assembly": it upper-cases its first value.</summary>
	public class UpperCase : ITransformer
	{
		public void Initialize(ITransformInformation migrator)
		{
		}

		/// <summary>
		/// Uses only the first value and ignores the parameters, upper-casing the value's text.
		/// </summary>
		public object Transform(string parameters, params object[] data)
		{
			return data[0].ToString().ToUpperInvariant();
		}
	}

	/// <summary>
	/// One row of Vendor in the source company is kept in step with apVendor in the target company.
	/// </summary>
	[TestFixture]
	public class SynchronizerTests
	{
		private const string SyncQuery = "SELECT Id, Name, City FROM Vendor WHERE Name = '@Name'";

		private string _root;
		private string _source;
		private string _target;

		[SetUp]
		public void MakeCompanies()
		{
			_root = Path.Combine(Path.GetTempPath(), "transport-" + Guid.NewGuid().ToString("N"));
			_source = Company("source", "Vendor");
			_target = Company("target", "apVendor");
		}

		[TearDown]
		public void RemoveCompanies()
		{
			// Each folder's connections are removed through its provider before the folders are
			// deleted.
			foreach (string folder in new[] { _source, _target })
				new DataAccessor(new FolderConnection(folder)).Provider.RemoveConnections(new FolderConnection(folder).ConnectionString);
			Directory.Delete(_root, true);
		}

		private string Company(string name, string table)
		{
			string folder = Path.Combine(_root, name);
			Directory.CreateDirectory(folder);
			// Both companies get the same three columns, with Id as an INTEGER PRIMARY KEY.
			Sql(folder, "CREATE TABLE " + table + " (Id INTEGER PRIMARY KEY, Name TEXT, City TEXT)");
			return folder;
		}

		private static void Sql(string folder, string sql)
		{
			// Writes straight to the database file in the folder, bypassing the data accessor used
			// for reading.
			using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(folder, "Pervasive.db")))
			{
				db.Open();
				SqliteCommand command = db.CreateCommand();
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}

		private static DataTable Rows(string folder, string table)
		{
			return new DataAccessor(new FolderConnection(folder)).GetDataTable("SELECT Id, Name, City FROM " + table + " ORDER BY Id");
		}

		private string Map(string targetAttributes = "")
		{
			// These "Type, Assembly" strings are what the map uses to load the connection and
			// transformer types.
			string connection = typeof(FolderConnection).FullName + ", " + typeof(FolderConnection).Assembly.GetName().Name;
			string upper = typeof(UpperCase).FullName + ", " + typeof(UpperCase).Assembly.GetName().Name;
			// targetAttributes is inserted into the Target element, and Migrate uses it to add
			// Query, ConflictQuery and ConflictResolutionChoice.
			return "<Targets>"
				+ "<TargetCollection><Target Name=\"Vendors\" SourceDatabase=\"src\" TargetDatabase=\"dst\" Table=\"apVendor\""
				+ " SynchronizationQuery=\"" + SyncQuery.Replace("'", "&apos;") + "\"" + targetAttributes + "><FieldCollection>"
				+ "<TargetField Name=\"Id\" Mapped=\"true\"><SourceCollection><SourceField Name=\"Id\" /></SourceCollection></TargetField>"
				+ "<TargetField Name=\"Name\" Mapped=\"true\"><SourceCollection><SourceField Name=\"Name\" /></SourceCollection></TargetField>"
				+ "<TargetField Name=\"City\" Mapped=\"true\" Transformer=\"" + upper + "\"><SourceCollection><SourceField Name=\"City\" /></SourceCollection></TargetField>"
				+ "</FieldCollection></Target></TargetCollection>"
				+ "<DatabaseCollection><Database Id=\"src\" DatabaseName=\"" + _source + "\" DatabaseType=\"" + connection + "\" />"
				+ "<Database Id=\"dst\" DatabaseName=\"" + _target + "\" DatabaseType=\"" + connection + "\" /></DatabaseCollection>"
				+ "</Targets>";
		}

		private Synchronizer Ready()
		{
			Synchronizer synchronizer = new Synchronizer();
			synchronizer.Initialize(Map());
			synchronizer.Setup();
			return synchronizer;
		}

		private static Dictionary<string, string> Key(string name)
		{
			return new Dictionary<string, string> { { "Name", name } };
		}

		[Test]
		public void RowIsInsertedThenUpdatedThenDeletedInTheTarget()
		{
			Synchronizer synchronizer = Ready();
			// The apostrophe is doubled in the SQL literal, while Key passes the name as it is.
			Sql(_source, "INSERT INTO Vendor VALUES (7, 'O''Hara', 'Oslo')");

			synchronizer.Execute(SyncQuery, Key("O'Hara"), InstructionType.Insert);
			DataTable target = Rows(_target, "apVendor");
			Assert.AreEqual(1, target.Rows.Count);
			// Id reads back as a 64-bit value, hence 7L, and City arrives upper-cased: "Oslo"
			// becomes "OSLO".
			Assert.AreEqual(new object[] { 7L, "O'Hara", "OSLO" }, target.Rows[0].ItemArray);

			Sql(_source, "UPDATE Vendor SET City = 'Bergen' WHERE Id = 7");
			synchronizer.Execute(SyncQuery, Key("O'Hara"), InstructionType.Update);
			Assert.AreEqual("BERGEN", Rows(_target, "apVendor").Rows[0]["City"]);

			Sql(_source, "DELETE FROM Vendor");
			// Once the source row is gone, Delete removes the matching target row.
			synchronizer.Execute(SyncQuery, Key("O'Hara"), InstructionType.Delete);
			Assert.AreEqual(0, Rows(_target, "apVendor").Rows.Count);
		}

		private class Progress : IProgress
		{
			public int Max { get; set; }
			public int Current { get; set; }
			public string Status { get; set; }
		}

		private DataTable Migrate(string conflictResolution)
		{
			Progress progress = new Progress();
			Migrator migrator = new Migrator();
			migrator.Initialize(Map(" Query=\"SELECT Id, Name, City FROM Vendor\" ConflictQuery=\"SELECT Id, Name, City FROM apVendor WHERE Id = @Id\""
				+ " ConflictResolutionChoice=\"" + conflictResolution + "\""));
			migrator.Setup(progress);
			migrator.Execute(progress);
			// Progress counts targets rather than rows: two source rows still end with Max and
			// Current at 1.
			Assert.AreEqual(1, progress.Max);
			Assert.AreEqual(1, progress.Current);
			return Rows(_target, "apVendor");
		}

		[Test]
		public void MigratorMapsTheSourceRowsIntoTheTargetTable()
		{
			Sql(_source, "INSERT INTO Vendor VALUES (7, 'Acme', 'Oslo'); INSERT INTO Vendor VALUES (8, 'Bolt', 'Bergen')");

			DataTable target = Migrate("DontCheckForConflicts");

			Assert.AreEqual(new object[] { 7L, "Acme", "OSLO" }, target.Rows[0].ItemArray);
			Assert.AreEqual(new object[] { 8L, "Bolt", "BERGEN" }, target.Rows[1].ItemArray);
		}

		[Test]
		public void MigratorLeavesAConflictingRowAloneOrUpdatesItAsTheTargetChooses()
		{
			Sql(_source, "INSERT INTO Vendor VALUES (7, 'Acme', 'Oslo'); INSERT INTO Vendor VALUES (8, 'Bolt', 'Bergen')");
			Sql(_target, "INSERT INTO apVendor VALUES (7, 'Old', 'Tromso')");

			DataTable target = Migrate("LeaveTargetAlone");
			// With LeaveTargetAlone, the existing row 7 keeps its old values while row 8 is
			// inserted, giving 2 rows.
			Assert.AreEqual(new object[] { 7L, "Old", "Tromso" }, target.Rows[0].ItemArray);
			Assert.AreEqual(2, target.Rows.Count);

			Sql(_target, "DELETE FROM apVendor WHERE Id = 8");
			// After row 8 is removed, UpdateConflictingData overwrites row 7 from the source and
			// inserts row 8 again.
			target = Migrate("UpdateConflictingData");
			Assert.AreEqual(new object[] { 7L, "Acme", "OSLO" }, target.Rows[0].ItemArray);
			Assert.AreEqual(2, target.Rows.Count);
		}

		[Test]
		public void MoreThanOneSourceRowIsRefused()
		{
			Synchronizer synchronizer = Ready();
			Sql(_source, "INSERT INTO Vendor VALUES (1, 'Twin', 'Oslo'); INSERT INTO Vendor VALUES (2, 'Twin', 'Bergen')");

			// Two source rows match the key, so Execute throws a DataException mentioning "more
			// than one row" and writes nothing to the target.
			DataException refused = Assert.Throws<DataException>(() => synchronizer.Execute(SyncQuery, Key("Twin"), InstructionType.Insert));
			Assert.That(refused.Message, Does.Contain("more than one row"));
			Assert.AreEqual(0, Rows(_target, "apVendor").Rows.Count);
		}

		[Test]
		public void QueryOfNoTargetChangesNothing()
		{
			Synchronizer synchronizer = Ready();
			Sql(_source, "INSERT INTO Vendor VALUES (1, 'Acme', 'Oslo')");

			// This query text differs from the map's SynchronizationQuery, so no target matches
			// and the target table stays empty.
			synchronizer.Execute("SELECT Id FROM Vendor", Key("Acme"), InstructionType.Insert);
			Assert.AreEqual(0, Rows(_target, "apVendor").Rows.Count);
		}
	}
}
