/*
 * Exercises the ELNETIA data layer against company databases built by CompanyData.Open. It covers
 * opening a session on a company data folder and reading the company name and folder id from it,
 * and the session factory reopening the last data folder. It also checks failures for a missing
 * folder, for malformed procedure call strings and for a connection that was never opened, then
 * parameter binding in a scan, and a removal that touches one record's attachments only. The
 * factory test changes process-wide state, the SAGE_DATA_FOLDER variable and the working set
 * session, and resets both in a finally block.
 */
using System;
using System.Data;
using NUnit.Framework;
using Sage.Business.AOF.Services;

namespace Sage.Data.ELNETIA.Tests
{
	[TestFixture]
	public class DataLayerTests
	{
		/// <summary>
		/// A well-formed call string: an assembly path, then a class, then a procedure name, then a
		/// bracketed parameter spec. BadCallStringsFail breaks one of these parts at a time.
		/// </summary>
		private const string FileIsNamed = "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileIsNamed [!String:fileAbbreviation:Default:@fileAbbreviation]";

		[Test]
		public void SessionOpensOnCompanyDataFolder()
		{
			// The company table holds a single row, and the session's Company and
			// CompanyDataFolderId are read from it.
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme Builders', 'F42')");
			ELNETIASession session = new ELNETIASession(data.Database, "ann", "pw");

			// The outcome is left on the session's ConnectionState, not returned or thrown, as
			// SessionOnMissingFolderFails also shows.
			ConnectionProvider.EstablishCompanyConnections(session);

			Assert.AreEqual(ELNETIASession.ConnectedState.Connected, session.ConnectionState);
			Assert.AreEqual("Acme Builders", session.Company);
			Assert.AreEqual("F42", session.CompanyDataFolderId);
			AccountingConnectionInfo info = session.CompanyDataFolderConnection;
			Assert.IsInstanceOf<ELNETIAPervasiveConnectionInfo>(info);
			Assert.AreEqual(data.Database, info.Database);
			Assert.AreEqual("ann", info.UserName);
			// The folder path appears in the connection string as its dbq value.
			StringAssert.Contains("dbq=" + data.Database, info.ConnectionString);
		}

		[Test]
		public void FactoryOpensTheLastDataFolderAgainOnceAProviderHasGivenBackNoSession()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme Builders', 'F42')");
			// The old value is kept so the finally block can put it back; if it was null,
			// restoring null removes the variable again.
			string dataFolder = System.Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", data.Database);
			try
			{
				new Interop.tsDataFolder.DataFolderClass().LastDataFolder = data.Database;
				// A data connection provider that found no session puts that null back when it is disposed.
				new Sage.AOF.WorkingSet().SetValue(Sage.AOF.Constants.Session, null, Sage.AOF.WorkingSetScope.Management);

				// With the working set session null, the factory opens the last data folder and
				// builds a session on it.
				Assert.AreEqual("Acme Builders", ELNETIASessionFactory.GetELNETIASession().Company);
			}
			finally
			{
				// Sets the working set session back to null, whatever the factory left there.
				new Sage.AOF.WorkingSet().SetValue(Sage.AOF.Constants.Session, null, Sage.AOF.WorkingSetScope.Management);
				System.Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
			}
		}

		[Test]
		public void SessionOnMissingFolderFails()
		{
			// No company database exists at this path.
			ELNETIASession session = new ELNETIASession("/nonexistent/company", "ann", "pw");

			ConnectionProvider.EstablishCompanyConnections(session);

			// The failure is reported through the state, with no exception.
			Assert.AreEqual(ELNETIASession.ConnectedState.Failed, session.ConnectionState);
		}

		[Test]
		public void BadCallStringsFail()
		{
			tsDbConnection data = CompanyData.Open();

			// The first string has no class and no parameter list, the second names an assembly
			// that does not exist, and the third names a procedure the class lacks.
			Assert.Throws<StoredProcedureException>(() => CompanyData.Call(data, "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;spFileIsNamed"));
			Assert.Throws<StoredProcedureException>(() => CompanyData.Call(data, "call tspath://shared/NoSuch.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;spFileIsNamed [!String:@x]"));
			Assert.Throws<StoredProcedureException>(() => CompanyData.Call(data, FileIsNamed.Replace("spFileIsNamed", "spNoSuch")));
		}

		[Test]
		public void ProcedureWithoutBridgeFails()
		{
			// The connection is built but never opened, so Execute on its command fails with "Bad
			// Connection".
			tsDbConnection closed = new tsDbConnection("dbq=/tmp");
			tsDbCommand command = (tsDbCommand)closed.CreateCommand();
			command.CommandText = FileIsNamed;
			int recordsAffected;

			StoredProcedureException e = Assert.Throws<StoredProcedureException>(() => command.Execute(out recordsAffected));
			Assert.AreEqual("Bad Connection", e.Message);
		}

		[Test]
		public void ScanSendsFilterNamesAsParameters()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE T (A TEXT, AB TEXT)",
				"INSERT INTO T VALUES ('x', 'y')",
				"INSERT INTO T VALUES ('x'' OR 1=1 --', 'z')");
			// Keys are the names used in the filter text, so each one maps to the value bound in
			// its place.
			System.Collections.Hashtable parameters = new System.Collections.Hashtable();
			parameters.Add("__paramA", "x");
			parameters.Add("__paramAB", "y");
			System.Collections.Specialized.StringCollection fields = new System.Collections.Specialized.StringCollection();
			fields.Add("A");
			System.Collections.Hashtable aliases = new System.Collections.Hashtable();
			aliases.Add("A", "Alias");

			// The second row's A value holds a quote and a trailing comment and matches only if it
			// is compared as a bound value. Because __paramAB begins with __paramA, the names must
			// also be matched whole. Only field A is returned, under the column name Alias.
			DataTable table = data.Transactional.ExecuteScan("T", " A = __paramA AND AB = __paramAB ", parameters, new System.Collections.Hashtable(), fields, aliases, LockAction.None, "");

			Assert.AreEqual(1, table.Rows.Count);
			Assert.AreEqual("x", table.Rows[0]["Alias"]);
		}

		[Test]
		public void RemovedAttachmentLeavesAnotherItemsAttachment()
		{
			tsDbConnection data = CompanyData.Open();
			AttachmentsService service = new AttachmentsService(new AccountingConnectionInfo(data.Database, "ann", "pw"));
			DataTable customers = new DataTable("AR_CUSTOMER");
			customers.PrimaryKey = new[] { customers.Columns.Add("ID") };
			// Each customer gets one attachment through the same Get, Add, Update sequence.
			foreach (DataRow customer in new[] { customers.Rows.Add("C-100"), customers.Rows.Add("C-200") })
			{
				DataSet added = service.GetAttachments(customer);
				AttachmentsService.AddNewAttachment(false, customer, added.Tables[0], "Offer.docx", "", "/docs/" + customer["ID"] + ".docx", DateTime.Now, "ann");
				service.UpdateAttachments(customer, added);
			}

			// Removed as 062's attachments dialog saves a removal.
			DataSet removed = service.GetAttachments(customers.Rows[0]);
			// Delete only marks the row; UpdateAttachments then removes it from the store.
			removed.Tables[0].Rows[0].Delete();
			service.UpdateAttachments(customers.Rows[0], removed);

			Assert.AreEqual(0, service.GetAttachments(customers.Rows[0]).Tables[0].Rows.Count);
			Assert.AreEqual(1, service.GetAttachments(customers.Rows[1]).Tables[0].Rows.Count, "C-200's attachment stays");
		}
	}
}
