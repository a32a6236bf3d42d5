/*
 * Chains three agents over one data accessor through WorkingSet values. The read agent fills
 * "DataTable" from the select text, the update agent writes the edited table back using the same
 * select, and the delete agent runs a parameterised delete with the "Parameters" set. The final
 * query checks the database itself, while the table held in memory still shows both rows.
 */
using System.Data;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class TableAgentTests
	{
		[Test]
		public void TheAgentsReadUpdateAndDeleteTheRowsOfATable()
		{
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE VENDORS (ID INTEGER PRIMARY KEY, NAME TEXT)",
				"INSERT INTO VENDORS VALUES (1, 'Acme'), (2, 'Bolt')");
			DataAccessor accessor = new DataAccessor(company);
			WorkingSet read = new WorkingSet();
			read.AddValue("DataAccessor", accessor);
			read.AddValue("CommandName", "SELECT ID, NAME FROM VENDORS");

			new ReadTableAgent().Activate(read);
			// The read agent leaves its result under "DataTable" in the same working set it was
			// given.
			DataTable vendors = (DataTable)read.GetValue("DataTable");
			vendors.Rows[0]["NAME"] = "Acme Ltd";
			WorkingSet update = new WorkingSet();
			update.AddValue("DataAccessor", accessor);
			// Only the update set carries a CommandGroup key, given as null, beside the select
			// text it shares with the read.
			update.AddValue("CommandGroup", null);
			update.AddValue("CommandName", "SELECT ID, NAME FROM VENDORS");
			update.AddValue("DataTable", vendors);
			new UpdateTableAgent().Activate(update);
			WorkingSet parameters = new WorkingSet();
			// The key keeps its @ so that it matches @ID in the delete text.
			parameters.AddValue("@ID", 2);
			WorkingSet delete = new WorkingSet();
			delete.AddValue("DataAccessor", accessor);
			delete.AddValue("CommandName", "DELETE FROM VENDORS WHERE ID = @ID");
			delete.AddValue("Parameters", parameters);
			new DeleteFromTableAgent().Activate(delete);

			DataTable left = CompanyData.Query(company, "SELECT ID, NAME FROM VENDORS");
			// The in-memory table keeps both rows, because the delete acted on the database only.
			Assert.That(vendors.Rows.Count, Is.EqualTo(2));
			Assert.That(left.Rows.Count, Is.EqualTo(1));
			Assert.That(left.Rows[0]["NAME"], Is.EqualTo("Acme Ltd"));
		}
	}
}
