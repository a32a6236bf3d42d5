/*
 * Drives the archive wizard end to end through its real modal dialog, moving the rows of one
 * company's interface table into another company. The test gives the wizard two things: an archive
 * XML that names InterfaceCriteriaElement as its criteria page, and an InterfaceMoveData entry
 * placed in the client data hashtable. When the wizard builds that page, the page's constructor
 * publishes the move data, itself as review page and a fresh journal path into the working set.
 * While ShowDialog blocks, a WinForms timer presses the wizard's buttons. RegisterCommandGroup
 * must run before the tests, so that the command group named in MoveXml resolves to
 * InterfaceCommands.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using Sage.Activation;
using Sage.AOF;
using Sage.ApplicationServices.UI;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.Tests;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.ArchiveWizard.Tests
{
	/// <summary>The commands of the move XML: the interface definitions of the company data.</summary>
	public class InterfaceCommands : IDbCommands
	{
		/// <summary>
		/// The name is ignored and every command gets the same stored-procedure call, which is why
		/// InterfaceMoveData.Command can pass null.
		/// </summary>
		public string Command(string commandName)
		{
			return "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;CTLInterfaceDefs";
		}
	}

	/// <summary>What a client hands the wizard: the interfaces of one company to move to another.</summary>
	public class InterfaceMoveData : IMoveData
	{
		public IConnectionInfo Source { get; set; }
		public IConnectionInfo Destination { get; set; }
		/// <summary>
		/// This value and the destination one must equal the Type attributes of the two Command
		/// elements in MoveXml.
		/// </summary>
		public string SourceCommandType { get { return "Source"; } }
		public string DestinationCommandType { get { return "Destination"; } }
		public string Command { get { return new InterfaceCommands().Command(null); } }
		public DataTable PrimaryTable { get { return null; } }
		/// <summary>
		/// Must equal the Table ID in MoveXml and the table that the test creates in both
		/// companies.
		/// </summary>
		public string TableID { get { return "CTL_TS_INTERFACES"; } }
		public XmlDocument DatabaseInformation { get; set; }
		public bool RejectDuplicateAndContinue { get { return false; } }
	}

	/// <summary>
	/// A client's criteria page, named in the archive XML: it hands the wizard the move data that
	/// the client put in the client data table, the review of what will move and the log's path.
	/// </summary>
	public class InterfaceCriteriaElement : UIElementsBase, IReviewPage
	{
		private readonly InterfaceMoveData _moveData;

		/// <summary>
		/// Runs inside the wizard: it reads "IMoveData" from the "ClientDataHashTable" entry that
		/// the test filled through SetClientDataHashTableEntry, and the cast throws if that entry
		/// holds another type. It then republishes the data and the page under the keys the wizard
		/// looks up. It also points the journal at a new temp file named by a 32-hex-digit GUID, so
		/// that runs never share a log.
		/// </summary>
		public InterfaceCriteriaElement(object workingSet) : base(workingSet)
		{
			WorkingSet ws = WorkingSetReference();
			_moveData = (InterfaceMoveData)((System.Collections.Hashtable)ws.GetValue("ClientDataHashTable"))["IMoveData"];
			ws.AddValue("IMoveData", _moveData);
			ws.AddValue("IReviewPage", this);
			((IJournal)ws.GetValue("IJournal")).FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
		}

		public int NumberOfEntities
		{
			// Queries the source company on every read, so the value tracks the data: with the
			// test's two seeded rows it is 2 before the move.
			get { return CompanyData.Query((AccountingConnectionInfo)_moveData.Source, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count; }
		}

		public string DataType { get { return "interface"; } }
		public int RecommendedMax { get { return 100; } }
		public string CriteriaDescription { get { return "All interfaces"; } }
		public bool Validate(object workingSetObject) { return true; }
		public bool DisplayConfirmationOption { get { return false; } }

		/// <summary>
		/// No summary grid is offered; both out values and the result are null.
		/// </summary>
		public DataView CriteriaSummaryGridData(out string gridLabel, out NameValueCollection columns)
		{
			gridLabel = null;
			columns = null;
			return null;
		}
	}

	[TestFixture, Apartment(ApartmentState.STA)]
	public class ArchiveWizardTests
	{
		private const string Table = "CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)";

		/// <summary>
		/// The CommandGroup 'ArchiveTest_Interfaces' exists only after RegisterCommandGroup adds
		/// it. The key is SRCAPPL plus DSTAPPL, on which the two seeded rows ('AP','GL') and
		/// ('PR','JC') differ.
		/// </summary>
		private const string MoveXml =
			"<MoveData><Database><Tables><Table ID='CTL_TS_INTERFACES'>" +
			"<Commands><Command Type='Source' CommandGroup='ArchiveTest_Interfaces' CommandName='Interfaces' />" +
			"<Command Type='Destination' CommandGroup='ArchiveTest_Interfaces' CommandName='Interfaces' /></Commands>" +
			"<PrimaryKey><Column Name='SRCAPPL' /><Column Name='DSTAPPL' /></PrimaryKey>" +
			"</Table></Tables></Database></MoveData>";

		/// <summary>
		/// Built at run time because it needs this test assembly's file name, folder and the page's
		/// full type name, so the wizard can load the page. The data type 'interface' matches the
		/// page's DataType.
		/// </summary>
		private static string ArchiveXml()
		{
			return "<ArchiveWizard><JournalPage Display='False' /><DataTypes><Type Name='interface'><Elements><CriteriaElements>" +
				"<Element ID='Criteria' Assembly='" + Path.GetFileName(typeof(InterfaceCriteriaElement).Assembly.Location) + "'" +
				" Codebase='" + Path.GetDirectoryName(typeof(InterfaceCriteriaElement).Assembly.Location) + "'" +
				" Type='" + typeof(InterfaceCriteriaElement).FullName + "' Title='Interfaces' />" +
				"</CriteriaElements></Elements></Type></DataTypes></ArchiveWizard>";
		}

		/// <summary>
		/// Edits DbCommandGroups.xml on disk beside DataAccessor's assembly. It adds the group only
		/// when absent, so repeated runs leave a single entry, and the edit outlives the tests.
		/// </summary>
		[OneTimeSetUp]
		public void RegisterCommandGroup()
		{
			string groups = Path.Combine(Path.GetDirectoryName(typeof(DataAccessor).Assembly.Location), "DbCommandGroups.xml");
			XmlDocument document = new XmlDocument();
			document.Load(groups);
			if (document.SelectSingleNode("/DbCommandGroups/Group[@Name='ArchiveTest_Interfaces']") == null)
			{
				XmlElement group = document.CreateElement("Group");
				group.SetAttribute("Name", "ArchiveTest_Interfaces");
				group.SetAttribute("Type", typeof(InterfaceCommands).AssemblyQualifiedName);
				document.DocumentElement.AppendChild(group);
				document.Save(groups);
			}
		}

		private static IArchiveWizard Wizard()
		{
			return (IArchiveWizard)TypeFactory.CreateCOMComponent("Sage.Windows.Forms.ELNETIA.ArchiveWizard");
		}

		/// <summary>Presses Finish once it is on, else Next (or Start), as a user would.</summary>
		private static void ClickThrough(Control control, ref bool clicked)
		{
			// Depth-first walk. The shared clicked flag allows at most one Next or Start press per
			// walk, while Finish is pressed wherever it is found. The "&" in the texts is the
			// mnemonic marker.
			foreach (Control child in control.Controls)
			{
				Button button = child as Button;
				if (button != null && button.Visible && button.Enabled && (button.Text == "F&inish" || button.Text == "&Next" || button.Text == "&Start"))
				{
					if (button.Text == "F&inish" || !clicked)
					{
						button.PerformClick();
						clicked = true;
					}
				}
				ClickThrough(child, ref clicked);
			}
		}

		[Test]
		public void RunsToFinishAndMovesTheRows()
		{
			AccountingConnectionInfo source = CompanyData.Create(Table,
				"INSERT INTO CTL_TS_INTERFACES VALUES ('AP', 'GL', 1, 2, 0)",
				"INSERT INTO CTL_TS_INTERFACES VALUES ('PR', 'JC', 0, 1, 1)");
			AccountingConnectionInfo destination = CompanyData.Create(Table);
			XmlDocument move = new XmlDocument();
			move.LoadXml(MoveXml);

			IArchiveWizard wizard = Wizard();
			wizard.XML = ArchiveXml();
			wizard.SetClientDataHashTableEntry("IMoveData", new InterfaceMoveData { Source = source, Destination = destination, DatabaseInformation = move });

			// After 60 seconds the tick closes the wizard instead of clicking, so ShowDialog
			// returns and the asserts fail rather than hang.
			DateTime deadline = DateTime.Now.AddSeconds(60);
			// A WinForms timer ticks on the UI thread inside the dialog's modal loop, so it may
			// touch the forms.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
			timer.Tick += delegate
			{
				// Iterates a copy because closing a form changes Application.OpenForms.
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form is ArchiveWizardForm)
					{
						if (DateTime.Now > deadline)
						{
							form.Close();
							return;
						}
						// Reset on each 300 ms tick, so the wizard advances at most one page per
						// tick.
						bool clicked = false;
						ClickThrough(form, ref clicked);
					}
				}
			};
			timer.Start();
			int result = wizard.ShowDialog(IntPtr.Zero);
			timer.Stop();

			// 1 is the finished result; the second test shows 0 when no XML was given.
			Assert.AreEqual(1, result);
			// The move takes both rows out of the source and puts both into the empty destination.
			Assert.AreEqual(0, CompanyData.Query(source, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
			Assert.AreEqual(2, CompanyData.Query(destination, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
		}

		[Test]
		public void NoXmlGivesZeroAndABadXmlIsRefused()
		{
			// With no XML set, the wizard returns 0 without throwing.
			Assert.AreEqual(0, Wizard().ShowDialog(IntPtr.Zero));

			IArchiveWizard wizard = Wizard();
			// An unknown element ahead of DataTypes makes ShowDialog throw an ApplicationException
			// whose message is "Invalid Archive XML".
			wizard.XML = ArchiveXml().Replace("<DataTypes>", "<Unknown /><DataTypes>");
			ApplicationException refused = Assert.Throws<ApplicationException>(delegate { wizard.ShowDialog(IntPtr.Zero); });
			Assert.AreEqual("Invalid Archive XML", refused.Message);
		}
	}
}
