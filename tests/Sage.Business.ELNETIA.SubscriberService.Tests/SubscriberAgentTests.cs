/*
 * Tests the subscribe and unsubscribe agents made by SubscriberServiceAgentFactory. Each test gets
 * a new company folder holding a TS.CTL control file, which TearDown deletes. The agents take
 * their inputs from a working set built by Inputs, and Entries counts CTL_TS_SUBSCRIBER rows
 * directly over a PsqlConnection to that folder.
 */
using System;
using System.Data.Common;
using System.IO;
using NUnit.Framework;
using Pervasive.Data.SqlClient;
using Sage.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.SubscriberService.Tests
{
	[TestFixture]
	public class SubscriberAgentTests
	{
		private string _company;

		[SetUp]
		public void MakeCompany()
		{
			_company = Path.Combine(Path.GetTempPath(), "SUB" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(_company);
			File.WriteAllText(Path.Combine(_company, "TS.CTL"), "<ControlFile CompanyName=\"Sample Builders\" />");
		}

		[TearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_company, true);
		}

		/// <summary>
		/// Every input except ClassID is the same on each call, so the class ID alone tells the
		/// entries apart in these tests.
		/// </summary>
		private WorkingSet Inputs(string classId)
		{
			WorkingSet workingSet = new WorkingSet();
			workingSet.AddValue(WorkingSetConnectionKeys.AccountingConnection, new AccountingConnectionInfo(_company, "ann", ""));
			workingSet.AddValue("PublishingApplicationID", "AP");
			workingSet.AddValue("InterfaceID", "{11111111-0000-0000-0000-000000000001}");
			workingSet.AddValue("ClassID", classId);
			workingSet.AddValue("UseWith", "All");
			workingSet.AddValue("SubscribingApplicationID", "JC");
			workingSet.AddValue("PublishingApplicationCategory", "Invoices");
			workingSet.AddValue("SubscribingObjectDescription", "Job cost invoice hook");
			return workingSet;
		}

		/// <summary>
		/// The where text goes into the SQL as given; the tests pass fixed literals.
		/// </summary>
		private long Entries(string where)
		{
			using (PsqlConnection connection = new PsqlConnection("DBQ=" + _company))
			{
				connection.Open();
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT COUNT(*) FROM CTL_TS_SUBSCRIBER WHERE " + where;
					return Convert.ToInt64(command.ExecuteScalar());
				}
			}
		}

		[Test]
		public void SubscribingTwiceMakesOneEntryAndUnsubscribingRemovesIt()
		{
			SubscriberServiceAgentFactory factory = new SubscriberServiceAgentFactory();
			// Subscribing the same class twice leaves one row, which carries the subscriber ID,
			// use-with and description from the inputs.
			factory.CreateAgent("SubscribeAgent").Activate(Inputs("{22222222-0000-0000-0000-000000000001}"));
			factory.CreateAgent("SubscribeAgent").Activate(Inputs("{22222222-0000-0000-0000-000000000001}"));
			Assert.AreEqual(1, Entries("1 = 1"));
			Assert.AreEqual(1, Entries("SubscribingApplicationID = 'JC' AND UseWith = 'All' AND SubscribingObjectDescription = 'Job cost invoice hook'"));

			factory.CreateAgent("SubscribeAgent").Activate(Inputs("{22222222-0000-0000-0000-000000000002}"));
			Assert.AreEqual(2, Entries("1 = 1"), "another class is another entry");

			// Unsubscribing removes only the row for that class; the other class's entry remains.
			factory.CreateAgent("UnsubscribeAgent").Activate(Inputs("{22222222-0000-0000-0000-000000000001}"));
			Assert.AreEqual(0, Entries("ClassID = '{22222222-0000-0000-0000-000000000001}'"));
			Assert.AreEqual(1, Entries("1 = 1"));
		}

		[Test]
		public void WithoutAnAccountingConnectionNothingIsWritten()
		{
			WorkingSet workingSet = Inputs("{22222222-0000-0000-0000-000000000001}");
			// Without the accounting connection the agent writes nothing, so no Pervasive.db
			// appears in the folder.
			workingSet.RemoveValue(WorkingSetConnectionKeys.AccountingConnection);
			new SubscriberServiceAgentFactory().CreateAgent("SubscribeAgent").Activate(workingSet);
			Assert.IsFalse(File.Exists(Path.Combine(_company, "Pervasive.db")));
		}
	}
}
