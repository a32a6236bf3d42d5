/*
 * Tests the entity service layer against a per-test company database. SetUp makes a fresh company
 * folder under the shared metadata data folder and seeds APVEN with three vendors. The tests then
 * read and update that table through EntityService, EntityServiceFactory and the component
 * factory. The metadata the services look up, the EntityOperations and Vendors_View tables, comes
 * from WriteEntityOperations, and the tests depend on it having been written. The classes below
 * are the connection, session, typed entity, command service and builder that this metadata and
 * the tests point at.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.AOF.Tests
{
	/// <summary>
	/// The entity services on a company database of the Pervasive stand-in (one SQLite file in a
	/// company data folder that the test makes), reached through Sage.Data.Pervasive's provider.
	/// </summary>
	[TestFixture]
	public class EntityServiceTests
	{
		/// <summary>
		/// Company database of the current test; SetUp replaces it before each test, so no test
		/// sees another test's changes.
		/// </summary>
		private CompanyConnection _company;

		/// <summary>
		/// Writes two operations. Vendors/ByName has no command and names VendorBuilder as its
		/// builder component, while APVendors/All runs its own SELECT over APVEN on the company
		/// data folder connection. Vendors_View holds the rows the builder filters, and its O'Brien
		/// row makes the builder's quote escaping matter.
		/// </summary>
		internal static void WriteEntityOperations()
		{
			DataTable operations = new DataTable("EntityOperations");
			foreach (string column in new[] { "Entity", "OperationSet", "TableName", "Command", "BuilderComponent", "ConnectionType" })
				operations.Columns.Add(column, typeof(string));
			operations.Rows.Add("Vendors", "ByName", "Vendors", null, "VendorBuilder", null);
			operations.Rows.Add("APVendors", "All", "APVEN", "SELECT VENDOR, VNAME, YTDPAID FROM APVEN", null, "CompanyDataFolderConnection");
			Metadata.Write(operations);

			DataTable view = new DataTable("Vendors_View");
			view.Columns.Add("Name", typeof(string));
			view.Columns.Add("City", typeof(string));
			view.Rows.Add("Acme", "Ames");
			view.Rows.Add("O'Brien", "Boise");
			Metadata.Write(view);
		}

		[SetUp]
		public void CreateCompanyDatabase()
		{
			// Reading Metadata.DataFolder makes that folder and sets SAGE_DATA_FOLDER on first
			// use; the Guid keeps each test's company folder apart.
			string folder = Path.Combine(Metadata.DataFolder, "Company" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			_company = new CompanyConnection(folder);
			DataAccessor accessor = new DataAccessor(_company);
			// Vendor keys are sectioned ('10-1', '2-7', '3-0'), and the YTDPAID values 250, 40 and
			// 900 set up the @MinPaid filter used below.
			accessor.ExecuteNonQueryCommand("CREATE TABLE APVEN (VENDOR TEXT PRIMARY KEY, VNAME TEXT, YTDPAID NUMERIC)");
			accessor.ExecuteNonQueryCommand("INSERT INTO APVEN VALUES ('10-1', 'Acme Supply', 250)");
			accessor.ExecuteNonQueryCommand("INSERT INTO APVEN VALUES ('2-7', 'Birch Lumber', 40)");
			accessor.ExecuteNonQueryCommand("INSERT INTO APVEN VALUES ('3-0', 'Cole Paving', 900)");
		}

		[Test]
		public void EntityService_ExecuteAndReturn_RunsCommandThroughDataAccessor()
		{
			Hashtable parameters = new Hashtable();
			// With @MinPaid 100, the vendors at 250 and 900 pass and the one at 40 does not, so
			// two rows come back.
			parameters.Add("@MinPaid", 100);
			// The third name asks for a value the command never sets. Results hold only names
			// placed in the working set, matching what VendorCommands.GetVendors stores under
			// Vendors and Count.
			Hashtable results = new EntityService(_company).ExecuteAndReturn("Vendor_Entity_Commands:GetVendors", parameters, new[] { "Vendors", "Count", "Missing" });

			DataTable vendors = (DataTable)results["Vendors"];
			CollectionAssert.AreEquivalent(new[] { "Acme Supply", "Cole Paving" }, new[] { vendors.Rows[0]["VNAME"], vendors.Rows[1]["VNAME"] });
			Assert.AreEqual(2, results["Count"]);
			Assert.IsFalse(results.ContainsKey("Missing"), "a name the command didn't give is left out");
		}

		[Test]
		public void EntityService_UnknownServiceOrMethod_Throws()
		{
			EntityService service = new EntityService(_company);
			// An unknown service, an unknown method, and a name with no "Service:Method" colon
			// each raise ArgumentException.
			Assert.Throws<ArgumentException>(() => service.ExecuteAndReturn("Nobody_Entity_Commands:GetVendors", new string[0]));
			Assert.Throws<ArgumentException>(() => service.ExecuteAndReturn("Vendor_Entity_Commands:Nothing", new string[0]));
			Assert.Throws<ArgumentException>(() => service.ExecuteAndReturn("Vendor_Entity_Commands", new string[0]));
		}

		[Test]
		public void GetEntity_BuilderOperation_BuildsFromMetadataView()
		{
			Hashtable parameters = new Hashtable();
			// The apostrophe checks that VendorBuilder doubles quotes in its row filter; without
			// that the filter expression would not parse.
			parameters.Add("@Name", "O'Brien");
			DataSet vendors = EntityServiceFactory.Create(new CompanySession(_company)).GetEntity("Vendors", "ByName", parameters);

			// The builder names the DataSet after the entity and returns only the matching view
			// row.
			Assert.AreEqual("Vendors", vendors.DataSetName);
			Assert.AreEqual(1, vendors.Tables[0].Rows.Count);
			Assert.AreEqual("Boise", vendors.Tables[0].Rows[0]["City"]);
		}

		[Test]
		public void UpdateEntity_SavesOnCommitOnly()
		{
			IEntityService service = EntityServiceFactory.Create(new CompanySession(_company));
			DataSet vendors = service.GetEntity("APVendors", "All", null);
			Assert.AreEqual(3, vendors.Tables["APVEN"].Rows.Count);

			// A change sent with UpdateEntity inside a transaction is not kept once the
			// transaction is rolled back.
			service.BeginTransaction();
			vendors.Tables["APVEN"].Rows[0]["VNAME"] = "Renamed";
			service.UpdateEntity(vendors);
			Assert.IsTrue(service.IsInTransaction);
			service.RollbackTransaction();
			Assert.AreEqual(0, Named(service, "Renamed"));

			service.BeginTransaction();
			// The second round reads a fresh copy, makes the same change and commits, after which
			// exactly one row carries the new name.
			vendors = service.GetEntity("APVendors", "All", null);
			vendors.Tables["APVEN"].Rows[0]["VNAME"] = "Renamed";
			service.UpdateEntity(vendors);
			service.CommitTransaction();
			Assert.IsFalse(service.IsInTransaction);
			Assert.AreEqual(1, Named(service, "Renamed"));
		}

		[Test]
		public void FillTypedEntitySet_FillsTypedComponentOfCategory()
		{
			// The Components metadata row for TypedVendors supplies the id. The category passed
			// must match that row's category, as the last assertion shows.
			DataRow listed = XMLMetaDataBuilderBase.ReadTable("Components").Select("Name = 'TypedVendors'")[0];
			DataSet typed = ComponentFactory.CreateComponent((Guid)listed["ComponentId"], Constants.ComponentCategories.TypedEntities) as DataSet;
			((SageEntityService)EntityServiceFactory.Create(new CompanySession(_company))).FillTypedEntitySet(typed, null, null, new WorkingSet());

			// All three seeded rows are filled although TypedVendors has no YTDPAID column, and
			// VNAME keeps the typed set's string type.
			Assert.AreEqual(3, typed.Tables["APVEN"].Rows.Count);
			Assert.AreEqual(typeof(string), typed.Tables["APVEN"].Columns["VNAME"].DataType);
			Assert.Throws<ArgumentException>(() => ComponentFactory.CreateComponent((Guid)listed["ComponentId"], Constants.ComponentCategories.TransactionServiceAddIns));
		}

		[Test]
		public void GetEntity_UnknownOperation_Throws()
		{
			// An operation set that EntityOperations does not list for the entity raises
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => EntityServiceFactory.Create(new CompanySession(_company)).GetEntity("APVendors", "Nothing", null));
		}

		[Test]
		public void SessionFactoryLoader_GetsSessionFromListedFactory()
		{
			// The listed session factory returns a CompanySession here, as TestSessionFactory
			// does.
			Assert.IsInstanceOf<CompanySession>(SessionFactoryLoader.GetSession());
		}

		/// <summary>
		/// Rereads the APVendors/All entity through the service and counts rows whose VNAME equals
		/// name, so it reflects what the service currently returns.
		/// </summary>
		private static int Named(IEntityService service, string name)
		{
			return service.GetEntity("APVendors", "All", null).Tables[0].Select("VNAME = '" + name + "'").Length;
		}
	}

	/// <summary>A company data folder of the Pervasive stand-in.</summary>
	public class CompanyConnection : IConnectionInfo
	{
		private readonly string _folder;

		/// <summary>
		/// The connection string is just the folder as Data Source; the provider string names the
		/// provider type and its assembly.
		/// </summary>
		public CompanyConnection(string folder)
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

	/// <summary>A session whose company data folder connection is the test's database.</summary>
	public class CompanySession : ISession
	{
		private readonly IConnectionInfo _company;

		public CompanySession(IConnectionInfo company)
		{
			_company = company;
		}

		public IConnectionInfo CompanyDataFolderConnection
		{
			get { return _company; }
		}
	}

	/// <summary>A typed entity: the APVendors entity with its APVEN table.</summary>
	public class TypedVendors : DataSet
	{
		/// <summary>
		/// Declares only VENDOR and VNAME, under the entity name APVendors and the table name APVEN
		/// that the fill matches.
		/// </summary>
		public TypedVendors()
			: base("APVendors")
		{
			DataTable vendors = Tables.Add("APVEN");
			vendors.Columns.Add("VENDOR", typeof(string));
			vendors.Columns.Add("VNAME", typeof(string));
		}
	}

	public class TestSessionFactory
	{
		public ISession GetSession()
		{
			// The session carries no connection; the loader test only checks the session's type.
			return new CompanySession(null);
		}
	}

	/// <summary>A service of "Service:Method" commands: reads vendors through the data accessor.</summary>
	public class VendorCommands
	{
		public void GetVendors(WorkingSet workingSet)
		{
			DataAccessor accessor = (DataAccessor)workingSet.GetValue("DataAccessor");
			DataTable vendors = accessor.GetDataTable("SELECT VENDOR, VNAME FROM APVEN WHERE YTDPAID >= @MinPaid", workingSet);
			workingSet.SetValue("Vendors", vendors);
			workingSet.SetValue("Count", vendors.Rows.Count);
		}
	}

	/// <summary>An entity builder over the Vendors_View metadata view, filtered by @Name.</summary>
	public class VendorBuilder : XMLMetaDataBuilderBase
	{
		public override DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks)
		{
			DataSet entity = new DataSet(entityName);
			// Doubling single quotes turns O'Brien into 'O''Brien' inside the DataView filter.
			// Only current rows are kept, and the other parameters and flags are ignored.
			using (DataView view = new DataView(ReadTable("Vendors_View"), string.Format("[Name] = '{0}'", ((string)parameters["@Name"]).Replace("'", "''")), null, DataViewRowState.CurrentRows))
			{
				// ToTable copies the filtered rows into a new table named Vendors, so disposing
				// the view leaves the returned data intact.
				entity.Tables.Add(view.ToTable("Vendors"));
			}
			return entity;
		}
	}
}
