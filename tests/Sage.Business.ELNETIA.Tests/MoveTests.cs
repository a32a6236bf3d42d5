/*
 * Drives the move service over a table of interface definitions between two throwaway companies.
 * The move XML names the table, the source and destination commands by group and name, and the
 * primary key. RegisterCommandGroup adds the MoveTest_Interfaces group to DbCommandGroups.xml
 * beside the data-access assembly, and that group points at InterfaceCommands. MoveData and
 * Journal are plain holders handed to MoveService.Move. The tests check that rows leave the source
 * and reach the destination, that the journal and summary are written, that a reused service acts
 * on new databases, and that an unknown XML element stops the move with the source untouched.
 */
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using NUnit.Framework;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	/// <summary>The commands of the test's move XML: the interface definitions of the company data.</summary>
	public class InterfaceCommands : IDbCommands
	{
		/// <summary>
		/// Returns the same stored-procedure call for any command name, null included: an assembly
		/// path, a type and a routine in that type.
		/// </summary>
		public string Command(string commandName)
		{
			return "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;CTLInterfaceDefs";
		}
	}

	[TestFixture]
	public class MoveTests
	{
		private const string Table = "CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)";

		private const string MoveXml =
			"<MoveData><Database><Tables><Table ID='CTL_TS_INTERFACES'>" +
			"<Commands><Command Type='Source' CommandGroup='MoveTest_Interfaces' CommandName='Interfaces' />" +
			"<Command Type='Destination' CommandGroup='MoveTest_Interfaces' CommandName='Interfaces' /></Commands>" +
			"<PrimaryKey><Column Name='SRCAPPL' /><Column Name='DSTAPPL' /></PrimaryKey>" +
			"</Table></Tables></Database></MoveData>";

		private class MoveData : IMoveData
		{
			public IConnectionInfo Source { get; set; }
			public IConnectionInfo Destination { get; set; }
			public string SourceCommandType { get { return "Source"; } }
			public string DestinationCommandType { get { return "Destination"; } }
			/// <summary>
			/// Taken from InterfaceCommands, so it is the same call text that the registered group
			/// yields.
			/// </summary>
			public string Command { get { return new InterfaceCommands().Command(null); } }
			public DataTable PrimaryTable { get { return null; } }
			public string TableID { get { return "CTL_TS_INTERFACES"; } }
			public XmlDocument DatabaseInformation { get; set; }
			public bool RejectDuplicateAndContinue { get { return false; } }
		}

		private class Journal : IJournal
		{
			public PrinterSettings Settings { get; set; }
			public string FilePath { get; set; }
			public string DataType { get; set; }
			public string Title { get; set; }
			public string CriteriaDescription { get; set; }
			public JournalStatus Status { get; set; }
		}

		[OneTimeSetUp]
		public void RegisterCommandGroup()
		{
			// The groups file is edited in place beside the DataAccessor assembly, and the group
			// is added only when missing, so repeated runs leave a single entry.
			string groups = Path.Combine(Path.GetDirectoryName(typeof(DataAccessor).Assembly.Location), "DbCommandGroups.xml");
			XmlDocument document = new XmlDocument();
			document.Load(groups);
			if (document.SelectSingleNode("/DbCommandGroups/Group[@Name='MoveTest_Interfaces']") == null)
			{
				XmlElement group = document.CreateElement("Group");
				group.SetAttribute("Name", "MoveTest_Interfaces");
				// The assembly-qualified name lets the group be resolved to InterfaceCommands by
				// type.
				group.SetAttribute("Type", typeof(InterfaceCommands).AssemblyQualifiedName);
				document.DocumentElement.AppendChild(group);
				document.Save(groups);
			}
		}

		private static MoveData Data(string xml, out AccountingConnectionInfo source, out AccountingConnectionInfo destination)
		{
			// Each call creates a new pair of companies: the source with two rows and the
			// destination with the same table empty.
			source = CompanyData.Create(Table,
				"INSERT INTO CTL_TS_INTERFACES VALUES ('AP', 'GL', 1, 2, 0)",
				"INSERT INTO CTL_TS_INTERFACES VALUES ('PR', 'JC', 0, 1, 1)");
			destination = CompanyData.Create(Table);
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return new MoveData { Source = source, Destination = destination, DatabaseInformation = document };
		}

		[Test]
		public void MovesRowsAndWritesJournal()
		{
			AccountingConnectionInfo source, destination;
			MoveData data = Data(MoveXml, out source, out destination);
			Journal journal = new Journal { DataType = "interface", Title = "Move", CriteriaDescription = "All interfaces", FilePath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".txt") };
			MoveService service = new MoveService();
			int progress = 0;
			service.ProgressUpdate += delegate { progress++; };

			bool completed = service.Move(data, journal);

			// On failure, the message carries the move summary and the journal text, or "no
			// journal" when none was written.
			Assert.IsTrue(completed, service.MoveSummary() + (File.Exists(journal.FilePath) ? File.ReadAllText(journal.FilePath) : "no journal"));
			Assert.AreEqual(0, CompanyData.Query(source, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
			DataTable moved = CompanyData.Query(destination, "SELECT SRCAPPL, DSTAPPL, UPDCTRL FROM CTL_TS_INTERFACES ORDER BY SRCAPPL");
			Assert.AreEqual(2, moved.Rows.Count);
			Assert.AreEqual("PR", moved.Rows[1]["SRCAPPL"]);
			// Convert.ToInt64 makes the check independent of the integer type the column is read
			// back as.
			Assert.AreEqual(1L, System.Convert.ToInt64(moved.Rows[1]["UPDCTRL"]));
			// Two rows are moved, and at least three progress events are expected.
			Assert.GreaterOrEqual(progress, 3);
			// The data type "interface" appears pluralised and capitalised as "Interfaces" in both
			// the summary and the journal.
			Assert.AreEqual("The move completed. All Interfaces were moved.", service.MoveSummary());
			string text = File.ReadAllText(journal.FilePath);
			StringAssert.Contains("2 Interfaces moved", text);
			Assert.AreEqual(JournalStatus.SuccessfullySaved, journal.Status);
		}

		[Test]
		public void ASecondMoveReadsAndWritesItsOwnDatabases()
		{
			AccountingConnectionInfo source, destination, secondSource, secondDestination;
			MoveService service = new MoveService();
			// The same service instance runs both moves; the checks on the second pair show that
			// it does not keep the first move's databases.
			Assert.IsTrue(service.Move(Data(MoveXml, out source, out destination)));

			Assert.IsTrue(service.Move(Data(MoveXml, out secondSource, out secondDestination)));
			Assert.AreEqual(0, CompanyData.Query(secondSource, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
			Assert.AreEqual(2, CompanyData.Query(secondDestination, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
		}

		[Test]
		public void BadMoveXmlIsRefused()
		{
			AccountingConnectionInfo source, destination;
			// An unknown element before PrimaryKey makes Move return false, and both source rows
			// stay in place.
			MoveData data = Data(MoveXml.Replace("<PrimaryKey>", "<Unknown /><PrimaryKey>"), out source, out destination);

			Assert.IsFalse(new MoveService().Move(data));
			Assert.AreEqual(2, CompanyData.Query(source, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
		}
	}
}
