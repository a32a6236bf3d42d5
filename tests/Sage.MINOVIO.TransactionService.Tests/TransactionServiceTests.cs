/*
 * Creates a company data folder and metadata tables that tie two transaction types to TestAddin,
 * then drives TransactionServiceFactory and TransactionService against them. Setup writes a
 * Components table that names the test assembly and type, and a TransactionService table that maps
 * GLB (global batch) and LEG (not global) to that component. It then establishes company
 * connections for a session and puts the session in the management working set. The tests check
 * that the factory refuses a different developer id, that schema file names come from the addin's
 * SetFiles, and that batches are numbered in the common batch table for the global type but built
 * by the addin for the legacy one.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Interop.tsAuthInterfaces;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.TransactionService.Batch;

namespace Sage.MINOVIO.TransactionService.Tests
{
	/// <summary>
	/// The transaction service opened through its factory on a company made for the test, with
	/// the metadata naming the test's addin for a global-batch type (GLB) and a legacy one (LEG).
	/// </summary>
	[TestFixture]
	public class TransactionServiceTests
	{
		/// <summary>
		/// The id the tests pass to get a working service. The refusal test passes a different one.
		/// </summary>
		private const string AllowedDeveloperId = "<transaction-service-developer-id>";
		private ELNETIASession _session;

		[OneTimeSetUp]
		public void CreateCompanyAndMetadata()
		{
			string root = Path.Combine(Path.GetTempPath(), "ts-service-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			// One component id links the Components row to both transaction type rows.
			Guid addinId = Guid.NewGuid();
			// The entity service reads "metadata", the transaction service "MetaData": one folder under both names.
			Directory.CreateDirectory(Path.Combine(root, "MetaData"));
			// ln makes the lowercase name a symbolic link to MetaData. WaitForExit makes sure the
			// link exists before the metadata files are written.
			System.Diagnostics.Process.Start("ln", "-s MetaData " + Path.Combine(root, "metadata")).WaitForExit();

			DataTable components = new DataTable("Components");
			components.Columns.Add("ComponentId", typeof(Guid));
			components.Columns.Add("Name", typeof(string));
			components.Columns.Add("Category", typeof(string));
			components.Columns.Add("AssemblyName", typeof(string));
			components.Columns.Add("TypeName", typeof(string));
			components.Columns.Add("Codebase", typeof(string));
			// The assembly name, full type name and folder of the test assembly locate TestAddin.
			components.Rows.Add(addinId, "TestAddin", "TransactionServiceAddIns", typeof(TestAddin).Assembly.GetName().Name,
				typeof(TestAddin).FullName, Path.GetDirectoryName(typeof(TestAddin).Assembly.Location));
			Write(Path.Combine(root, "MetaData"), components);

			DataTable types = new DataTable("TransactionService");
			types.Columns.Add("TransactionServiceID", typeof(string));
			types.Columns.Add("TransactionType", typeof(string));
			types.Columns.Add("ParentApplication", typeof(string));
			types.Columns.Add("ComponentId", typeof(Guid));
			types.Columns.Add("EntityName", typeof(string));
			types.Columns.Add("OperationSetName", typeof(string));
			types.Columns.Add("GlobalBatch", typeof(bool));
			types.Columns.Add("TypedEntityComponentId", typeof(Guid));
			// GlobalBatch, true for GLB and false for LEG, is the only difference between the two
			// rows. TypedEntityComponentId is left null.
			types.Rows.Add("1", "GLB", "GL", addinId, "Journal", "Default", true, DBNull.Value);
			types.Rows.Add("2", "LEG", "GL", addinId, "Journal", "Default", false, DBNull.Value);
			Write(Path.Combine(root, "MetaData"), types);

			string company = Path.Combine(root, "company");
			Directory.CreateDirectory(company);
			// The company folder gets its control file before the connections are established. The
			// company information table is created afterwards through the data folder connection.
			File.WriteAllText(Path.Combine(company, "TS.CTL"), "<ControlFile CompanyName=\"Sample Builders\" />");
			_session = new ELNETIASession(company, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(_session);
			Query("CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)");
			Query("INSERT INTO CTL_TS_COMPANY_INFORMATION (CMPNAME) VALUES ('Sample Builders')");
			// The session goes into the management scope last, once its connections and tables
			// exist.
			new WorkingSet().SetValue(Sage.AOF.Constants.Session, _session, WorkingSetScope.Management);
		}

		/// <summary>
		/// Each table is written as a schema file (.sch) and a data file (.dta) named after the
		/// table.
		/// </summary>
		private static void Write(string folder, DataTable table)
		{
			table.WriteXmlSchema(Path.Combine(folder, table.TableName + ".sch"));
			table.WriteXml(Path.Combine(folder, table.TableName + ".dta"));
		}

		/// <summary>
		/// Runs one SQL statement on a new connection to the company data folder. It returns the
		/// first result table, or null when the statement yields none.
		/// </summary>
		private DataTable Query(string sql)
		{
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				tsDbCommand command = (tsDbCommand)connection.CreateCommand();
				command.CommandText = sql;
				int recordsAffected;
				DataSet result = (DataSet)command.Execute(out recordsAffected);
				return result.Tables.Count > 0 ? result.Tables[0] : null;
			}
		}

		[Test]
		public void CreateTransactionService_DeveloperIdNotAllowed_IsRefused()
		{
			ArgumentException refused = Assert.Throws<ArgumentException>(() => TransactionServiceFactory.CreateTransactionService(_session, "someone-else"));
			// ParamName shows the refusal concerns the developer id argument.
			Assert.AreEqual("devId", refused.ParamName);
		}

		[Test]
		public void RequestSchemaFiles_AllowedDeveloperId_AddinNamesTheFiles()
		{
			TransactionService service = TransactionServiceFactory.CreateTransactionService(_session, AllowedDeveloperId);
			WorkingSet sessionState = new WorkingSet();

			// The addin's SetFiles stores LEG.sch under FileNameHashTableKey in the working set
			// passed here.
			service.RequestSchemaFiles("LEG", sessionState);

			Assert.AreEqual("LEG.sch", sessionState.GetValue(TransactionService.FileNameHashTableKey));
		}

		[Test]
		public void CreateTransactionBatch_GlobalTypeNumbersCommonBatches_LegacyTypeAsksTheAddin()
		{
			TransactionService service = TransactionServiceFactory.CreateTransactionService(_session, AllowedDeveloperId);

			// GLB is global, so both batches are numbered in the common batch table and the second
			// gets the first id plus one. Its source 'PR:Payroll' keeps the text after the colon,
			// 'Payroll', as SRCDESC.
			TransactionBatch first = service.CreateTransactionBatch("GLB", 0, new WorkingSet(), BatchSource.FixedAssets);
			TransactionBatch second = service.CreateTransactionBatch("GLB", 0, new WorkingSet(), "PR:Payroll", DateTime.Today);
			// LEG is not global, so the batch comes from the addin's CreateNewBatch with the
			// origin the service passes, which the test expects to be DP.
			TransactionBatch legacy = service.CreateTransactionBatch("LEG", 0, new WorkingSet());

			Assert.AreEqual("Fixed Assets", first.BatchInformation.SourceDescription);
			Assert.AreEqual(first.BatchInformation.BatchId + 1, second.BatchInformation.BatchId);
			Assert.AreEqual("Payroll", Query("SELECT SRCDESC FROM TS_COMMON_BATCH WHERE BATCHID = " + second.BatchInformation.BatchId).Rows[0][0]);
			Assert.AreEqual("DP", legacy.BatchInformation.Origin);
			// A global type given neither a batch source nor a source text is refused.
			Assert.Throws<InvalidOperationException>(() => service.CreateTransactionBatch("GLB", 0, new WorkingSet()), "a global type needs a batch source");
		}
	}

	/// <summary>The addin that the test metadata names for both transaction types.</summary>
	public class TestAddin : ITransactionServiceAddin, ILegacyFileManagement, ILegacyBatchManagement
	{
		/// <summary>
		/// Holder for the batch information the addin hands back.
		/// </summary>
		private sealed class Batch : IBatchInformation
		{
			public int BatchId { get; set; }
			public string Origin { get; set; }
			public string SourceDescription { get; set; }
			public DateTime BatchDate { get; set; }
		}

		public void SetFiles(string transactionAbbr, WorkingSet sessionState)
		{
			sessionState.AddValue(TransactionService.FileNameHashTableKey, transactionAbbr + ".sch");
		}

		public IBatchInformation CreateNewBatch(WorkingSet sessionState, string origin, string sourceDescription, DateTime batchDate)
		{
			// The id is always 1; the legacy test checks only the origin.
			return new Batch { BatchId = 1, Origin = origin, SourceDescription = sourceDescription, BatchDate = batchDate };
		}

		public IBatchInformation CreateNewBatch(WorkingSet sessionState, IBatchInformation parentBatch)
		{
			// Hands the parent batch back unchanged.
			return parentBatch;
		}

		/// <summary>
		/// The remaining members do nothing, and ValidateSecurity allows every task.
		/// </summary>
		public void Setup(string transactionAbbr, IEntityService entityService, WorkingSet sessionState) { }
		public bool ValidateSecurity(ISecurity security, long taskSecurityId) { return true; }
		public void ProcessTransactions(DataSet operationSet, WorkingSet sessionState, IBatchInformation batch) { }
		public void ReleaseSchema(string transactionAbbr, WorkingSet sessionState) { }
		public void PostTransactions(WorkingSet sessionState, IBatchInformation batch) { }
	}
}
