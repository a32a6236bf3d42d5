/*
 * Checks that logging on with product security turned on needs both a matching password hash and
 * the Application Administrator role. The test builds a company folder, a session registered at
 * management scope, a System Administrator activity, users with hashed passwords and one role
 * assignment, and then turns security on. The refusals differ: a wrong password gets a general
 * message, while a valid user without the role gets a message that names the user.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Security;
using AdminUI.Services;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.Security;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Security.Cryptography;

namespace SystemAdministrator.Tests
{
	/// <summary>The log-on that the main window asks for when product security is on.</summary>
	[TestFixture]
	public class LogOnTests
	{
		[Test]
		public void AUserWithoutTheApplicationAdministratorRoleIsRefused()
		{
			using (var installation = new Installation())
			{
				string company = Path.Combine(installation.Root, "Company1");
				Directory.CreateDirectory(company);
				var session = new ELNETIASession(company, "ann", "");
				ConnectionProvider.EstablishCompanyConnections(session);
				new WorkingSet().AddValue(Constants.Session, session, WorkingSetScope.Management);
				var activities = new ActivityServices { SessionInfo = SecuritySetup.RetrieveSession() };
				activities.NewActivity();
				activities.CachedActivity.ActivityName = "System Administrator";
				activities.SaveActivity();
				// ann is given role R1, while bob has a password but no role.
				Sql(session,
					"INSERT INTO SEC_ROLES VALUES ('R1', 'Application Administrator')",
					"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw1") + "'), ('bob', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw2") + "')",
					"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1')");
				DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "true");
				// Security is switched on at this point, so the cache is refreshed before the
				// checks read it.
				SecurityServices.ForceCacheRefresh();
				var environment = new EnvironmentService();

				Assert.IsTrue(environment.IsSecurityEnabled());
				Tuple<bool, string> bob = environment.ValidateLogOn("bob", Secure("pw2"));
				Assert.IsFalse(bob.Item1);
				Assert.AreEqual("User \"bob\" does not have the Application Administrator role", bob.Item2);
				Assert.AreEqual("The username or password is incorrect.", environment.ValidateLogOn("ann", Secure("nope")).Item2);
				Assert.IsTrue(environment.ValidateLogOn("ann", Secure("pw1")).Item1);
			}
		}

		private static SecureString Secure(string text)
		{
			// Copies the text character by character, because ValidateLogOn takes a SecureString.
			var secure = new SecureString();
			foreach (char c in text)
				secure.AppendChar(c);
			return secure;
		}

		private static void Sql(ELNETIASession session, params string[] texts)
		{
			// One connection to the session's company folder runs all the statements in order, so
			// later inserts can rely on rows added by earlier ones.
			using (var connection = new tsDbConnection(session.CompanyDataFolderConnection.ConnectionString))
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
