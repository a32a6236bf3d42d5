/*
 * Tests reading and writing schema map files, transformers files and the sync log. Each test gets
 * its own temporary folder, and SAGE_DATA_FOLDER points there for that test and is restored
 * afterwards. This matters because the sync log is updated and read with no path given. Map()
 * builds a two-database map with one target whose query joins two tables.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using NUnit.Framework;

namespace Sage.Business.Transportation.Tests
{
	/// <summary>The schema map, transformers and sync log files.</summary>
	[TestFixture]
	public class MapFileTests
	{
		private string _folder;
		private string _dataFolder;

		[SetUp]
		public void MakeFolder()
		{
			_folder = Path.Combine(Path.GetTempPath(), "maps-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			// The previous value, which may be null, is kept so that teardown can put it back.
			_dataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);
		}

		[TearDown]
		public void RemoveFolder()
		{
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _dataFolder);
			Directory.Delete(_folder, true);
		}

		private static Targets Map()
		{
			Targets map = new Targets();
			map.DatabaseCollection.Add(new Database { Id = "src", DatabaseName = "SourceCo", DatabaseType = "A.Connection, A" });
			map.DatabaseCollection.Add(new Database { Id = "dst", DatabaseName = "TargetCo", DatabaseType = "A.Connection, A" });
			// The query reads both Orders and Lines, and the sync test finds the target by the
			// second table.
			Target target = new Target { Name = "Orders", SourceDatabase = "src", TargetDatabase = "dst", Table = "apOrder",
				Query = "SELECT No FROM Orders, Lines WHERE Orders.No = Lines.No", SynchronizationQuery = "SELECT No FROM Orders WHERE No = @No",
				ConflictResolutionChoice = Target.ConflictResolution.LeaveTargetAlone };
			TargetField field = new TargetField { Name = "No", Mapped = true, Transformer = "A.Trim, A" };
			field.SourceCollection.Add(new SourceField { Name = "No" });
			target.FieldCollection.Add(field);
			map.TargetCollection.Add(target);
			return map;
		}

		[Test]
		public void MapWrittenToAFileReadsBack()
		{
			string file = Path.Combine(_folder, "orders.map");
			SchemaMapManager.Write(file, Map());

			Targets read = SchemaMapManager.Read(file);
			Target target = read.TargetCollection[0];
			Assert.AreEqual("apOrder", target.Table);
			Assert.AreEqual(Target.ConflictResolution.LeaveTargetAlone, target.ConflictResolutionChoice);
			Assert.AreEqual("A.Trim, A", target.FieldCollection[0].Transformer);
			Assert.AreEqual("No", target.FieldCollection[0].SourceCollection[0].Name);
			// FindDatabase matches ids with case: "dst" is found and "DST" gives null.
			Assert.AreEqual("TargetCo", read.FindDatabase("dst").DatabaseName);
			Assert.IsNull(read.FindDatabase("DST"));
		}

		[Test]
		public void TransformersFileIsRead()
		{
			string file = Path.Combine(_folder, "map.transformers");
			// A transformers file lists each transformer with TypeAndAssembly and Parameters
			// attributes.
			File.WriteAllText(file, "<Transformers><TransformerCollection>"
				+ "<Transformer TypeAndAssembly=\"A.Trim, A\" Parameters=\"left\" /></TransformerCollection></Transformers>");

			Transformer transformer = TransformerReader.Read(file).TransformerCollection[0];
			Assert.AreEqual("A.Trim, A", transformer.TypeAndAssembly);
			Assert.AreEqual("left", transformer.Parameters);
		}

		[Test]
		public void SyncLogFindsTargetsByTheTablesOfTheirQuery()
		{
			Targets map = Map();
			// Records the target under the map file name given.
			SyncLog.UpdateSyncLog(map.TargetCollection[0], map, "orders.map");

			SyncLog log = SyncLog.ReadLog();
			// The database name is matched without regard to case ("SOURCECO" finds "SourceCo"),
			// and Lines is found although it appears only in the query's join.
			Collection<SyncLogEntry> found = log.FindEntriesBySourceTableAndSourceDatabase("Lines", "SOURCECO");
			Assert.AreEqual(1, found.Count);
			// The entry holds the target database's name, not its id "dst".
			Assert.AreEqual("TargetCo", found[0].TargetDatabase);
			Assert.AreEqual("orders.map", found[0].MapFile);
			// The table name must match exactly.
			Assert.AreEqual(0, log.FindEntriesBySourceTableAndSourceDatabase("lines", "SourceCo").Count);
		}
	}
}
