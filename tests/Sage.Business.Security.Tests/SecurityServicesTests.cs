/*
 * Builds one company in a temporary data folder, registers its session in the management working
 * set, saves an activity and seeds roles, users and grants with SQL. The tests then check the
 * security services against that data. SecurityOn turns security on and refreshes the cache before
 * every test. Login replaces the current user, and that state carries from step to step within a
 * test. Together the tests cover role membership, access that depends on who is logged in,
 * everything allowed with security off, the reason given for refused credentials, answers cached
 * until ForceCacheRefresh, and the effect of deleting an activity.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Security;
using NUnit.Framework;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Security.Cryptography;

namespace Sage.Business.Security.Tests
{
	[TestFixture]
	public class SecurityServicesTests
	{
		private const string Activity = "AP - Invoices";
		private string _root;
		private ELNETIASession _session;

		[OneTimeSetUp]
		public void MakeCompany()
		{
			_root = Path.Combine(Path.GetTempPath(), "SBS" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(_root, "Company1");
			Directory.CreateDirectory(company);
			// The data-folder variable points at the temporary root before the session and its
			// connections are made.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			// The session is stored under Constants.Session in Management scope before
			// SecuritySetup.RetrieveSession is first called.
			new WorkingSet().AddValue(Constants.Session, _session, WorkingSetScope.Management);

			// The activity is created through the service so that it gets an ActivityId, which the
			// grant row below uses.
			ActivityServices activities = new ActivityServices { SessionInfo = SecuritySetup.RetrieveSession() };
			activities.NewActivity();
			activities.CachedActivity.ActivityName = Activity;
			activities.SaveActivity();

			// Seeds one role, two enabled users, one disabled user and one whose expiry date has
			// long passed; only the first user holds the role, and the role is granted the saved
			// activity.
			Sql("INSERT INTO SEC_ROLES VALUES ('R1', 'Application Administrator')",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + Hash("pw1") + "'), ('bob', '" + Hash("pw2") + "')",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH, DISABLED) VALUES ('cy', '" + Hash("pw3") + "', 1)",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH, PASSWORD_EXPIRES) VALUES ('dee', '" + Hash("pw4") + "', '2001-01-01')",
				"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1')",
				"INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', '" + activities.CachedActivity.ActivityId + "')");
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_root, true);
		}

		[SetUp]
		public void SecurityOn()
		{
			// Security is switched on through the Global registry value, and the cache refresh
			// discards answers held over from an earlier test.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "true");
			SecurityServices.ForceCacheRefresh();
		}

		[Test]
		public void AUserWithoutTheRoleIsRefusedAndOneWithItAllowed()
		{
			Assert.IsTrue(SecurityServices.EnforceSecurityRestrictions());
			Assert.IsTrue(SecurityServices.UserIsRoleMember("ann", "Application Administrator"));
			Assert.IsFalse(SecurityServices.UserIsRoleMember("bob", "Application Administrator"));

			Assert.IsFalse(Login("ann", "wrong"));
			// A failed login leaves no one logged in, so access is refused.
			Assert.IsFalse(SecurityServices.AccessAllowed(Activity), "no one logged in");

			Assert.IsTrue(Login("bob", "pw2"));
			Assert.AreEqual("bob", SecurityServices.CurrentUserIdentifier());
			// The logged-in user lacks the role and is refused.
			Assert.IsFalse(SecurityServices.AccessAllowed(Activity));

			Assert.IsTrue(Login("ann", "pw1"));
			Assert.IsTrue(SecurityServices.AccessAllowed(Activity));
			// An activity that was never granted is refused even for a role member.
			Assert.IsFalse(SecurityServices.AccessAllowed("AP - Never granted"));
		}

		[Test]
		public void WithSecurityOffEveryActivityIsAllowed()
		{
			Assert.IsTrue(Login("bob", "pw2"));
			// Switching the same registry value to "false" makes every activity allowed;
			// SecurityOn switches it back before the next test.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "false");
			Assert.IsFalse(SecurityServices.EnforceSecurityRestrictions());
			Assert.IsTrue(SecurityServices.AccessAllowed(Activity));
		}

		[Test]
		public void CredentialsAreRefusedWithTheReason()
		{
			UserServices wrong = Services("ann", "nope");
			Assert.IsFalse(wrong.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false));
			Assert.AreEqual(UserServices.UserError.InvalidUserCredentials, wrong.GetLastAuthenticationError());

			UserServices unknown = Services("zed", "pw1");
			// An unknown user gets the same error as a wrong password, while disabled and expired
			// accounts get their own errors.
			Assert.IsFalse(unknown.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false));
			Assert.AreEqual(UserServices.UserError.InvalidUserCredentials, unknown.GetLastAuthenticationError());

			UserServices disabled = Services("cy", "pw3");
			Assert.IsFalse(disabled.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false));
			Assert.AreEqual(UserServices.UserError.AccountDisabled, disabled.GetLastAuthenticationError());

			UserServices expired = Services("dee", "pw4");
			Assert.IsFalse(expired.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false));
			Assert.AreEqual(UserServices.UserError.AccountExpired, expired.GetLastAuthenticationError());
		}

		[Test]
		public void AnswersAreCachedUntilRefreshAndADeletedActivityIsNoLongerAllowed()
		{
			Assert.IsTrue(Login("ann", "pw1"));
			ActivityServices activities = new ActivityServices { SessionInfo = _session };
			activities.NewActivity();
			activities.CachedActivity.ActivityName = "AR - Receipts";
			activities.SaveActivity();
			// The new activity exists but is not granted yet.
			Assert.IsFalse(SecurityServices.AccessAllowed("AR - Receipts"));

			Sql("INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', '" + activities.CachedActivity.ActivityId + "')");
			// The grant goes straight into the table, so the earlier refusal stays cached until
			// ForceCacheRefresh.
			Assert.IsFalse(SecurityServices.AccessAllowed("AR - Receipts"), "cached answer");
			SecurityServices.ForceCacheRefresh();
			Assert.IsTrue(SecurityServices.AccessAllowed("AR - Receipts"));

			ActivityServices byName = new ActivityServices { SessionInfo = _session };
			byName.GetActivityByName("AR - Receipts");
			// Once the activity is deleted, access is refused and looking it up by its old id
			// throws ArgumentException.
			byName.DeleteActivity();
			Assert.IsFalse(SecurityServices.AccessAllowed("AR - Receipts"));
			Assert.Throws<ArgumentException>(() => byName.GetActivityById(activities.CachedActivity.ActivityId));
		}

		private bool Login(string user, string password)
		{
			return Services(user, password).ValidateCredentials(UserServices.AuthenticationIdentifier.User, false);
		}

		private UserServices Services(string user, string password)
		{
			// The password is copied character by character into the SecureString that
			// UserServices expects.
			SecureString secure = new SecureString();
			foreach (char c in password)
			{
				secure.AppendChar(c);
			}
			return new UserServices { SessionInfo = SecuritySetup.RetrieveSession(), UserIdentifier = user, ClearTextPassword = secure };
		}

		private static string Hash(string password)
		{
			// The correct-password logins above succeed only when the stored hash comes from
			// Hasher with SHA1.
			return Hasher.ComputeHash(Hasher.HashFunction.SHA1, password);
		}

		private void Sql(params string[] texts)
		{
			// Opens a new connection on the company data-folder connection string and runs each
			// statement in the given order as a non-query.
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				foreach (string text in texts)
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
