/*
 * Calls the entity retrieval and data folder list classes as the cloud connector does, on
 * companies built by CloudCompany. Job retrieval is checked for its result hash, where passing
 * back the previous hash gives Unchanged with no entities, and for refusal on a wrong password.
 * The folder list is checked against roles stored in the installation's core database.
 */
using NUnit.Framework;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataServices;

namespace Sage.MINOVIO.CloudIntegration.Common.Tests
{
	/// <summary>The classes of 078 as the cloud connector calls them.</summary>
	[TestFixture]
	public class EntityRetrieverTests
	{
		[Test]
		public void GetJobs_GivesTheJobsAndTheirHash_TheSameHashGivesNone()
		{
			string root = CloudCompany.NewInstallation();
			string folder = CloudCompany.Create(root, "ACME",
				"CREATE TABLE JCM_MASTER__JOB (JOB TEXT, JDESC TEXT, JSTATUS TEXT, JADDR1 TEXT, JADDR2 TEXT, JCITY TEXT, JSTATE TEXT, JZIP TEXT, JSPHN TEXT, JFPHN TEXT, JPHN TEXT)",
				"INSERT INTO JCM_MASTER__JOB VALUES ('100', 'Office tower', '2', '1 Main St', '', 'Springfield', 'IL', '62701', '', '', '')",
				"INSERT INTO JCM_MASTER__JOB VALUES ('200', 'Bridge', '2', '', '', '', '', '', '', '', '')");
			IEntityRetrieval connector = new EntityRetriever();

			// The first call passes null as the previous hash, so all jobs come back. The second
			// passes the returned hash, so the unchanged job table gives an empty result.
			GetJobsResponse first = connector.GetJobs("ann", CloudCompany.Password("pw"), folder, null);
			GetJobsResponse again = connector.GetJobs("ann", CloudCompany.Password("pw"), folder, first.Hash);

			Assert.That(first.Errors, Is.Empty);
			Assert.That(first.Entities, Has.Length.EqualTo(2));
			// The first entity is job 100, whose JDESC appears as Description.
			Assert.That(first.Entities[0].Description, Is.EqualTo("Office tower"));
			Assert.That(first.Unchanged, Is.False);
			Assert.That(again.Unchanged, Is.True);
			Assert.That(again.Entities, Is.Empty);
		}

		[Test]
		public void GetJobs_WrongPassword_GivesAnErrorAndNoJobs()
		{
			string folder = CloudCompany.Create(CloudCompany.NewInstallation(), "ACME");

			GetJobsResponse refused = new EntityRetriever().GetJobs("ann", CloudCompany.Password("nope"), folder, null);

			Assert.That(refused.Errors, Is.Not.Empty);
			// A refused sign-in leaves Entities null, not an empty array.
			Assert.That(refused.Entities, Is.Null);
		}

		[Test]
		public void GetDataFolderList_UserWithARoleOnOneOfTwoFolders_GetsThatOne()
		{
			string root = CloudCompany.NewInstallation();
			string open = CloudCompany.Create(root, "ACME");
			string closed = CloudCompany.Create(root, "BETA");
			// The roles are kept in the core database of the installation.
			SecurityUtility.GetRolesForSecurityUser("ann");
			CloudCompany.Query(root, "INSERT INTO SEC_USER_ROLES VALUES ('ann', 'PM')");
			// The user holds role PM, which maps to ACME. BETA is mapped only to AP, a role the
			// user lacks, so only ACME is listed.
			CloudCompany.Query(root, "INSERT INTO SEC_ROLE_DATA_FOLDERS VALUES ('PM', '" + open + "')");
			CloudCompany.Query(root, "INSERT INTO SEC_ROLE_DATA_FOLDERS VALUES ('AP', '" + closed + "')");

			Connection[] connections = new DataFolderListProvider("ann", CloudCompany.Password("pw"), false).GetDataFolderList();

			Assert.That(connections, Has.Length.EqualTo(1));
			Assert.That(connections[0].ConnectionInformation, Is.EqualTo(open));
			// Name is the company name written by Create, and ConnectionInformation is the folder
			// path.
			Assert.That(connections[0].Name, Is.EqualTo("ACME Builders"));
		}
	}
}
