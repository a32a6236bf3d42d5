/*
 * Tests the credential and version classes through the connector's interfaces against a fresh
 * installation with one company. SetUp builds the installation and company, then grants the test
 * user the role PM, whose only data folder is the company's folder. Credential checks and
 * connection validation therefore have one known user and one known folder to resolve against.
 * Each test creates its own connector.
 */
using NUnit.Framework;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.MINOVIO.CloudIntegration.Common.Tests;

namespace Sage.MINOVIO.CloudIntegration.Tests
{
	/// <summary>077's classes as the cloud connector calls them, on an installation with ann's data folder.</summary>
	[TestFixture]
	public class VerifyCredentialsTests
	{
		/// <summary>
		/// Data folder of the company made in SetUp; connection validation is checked against it
		/// and against a name derived from it.
		/// </summary>
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			string root = CloudCompany.NewInstallation();
			_folder = CloudCompany.Create(root, "ACME");
			SecurityUtility.GetRolesForSecurityUser("ann");
			// The user gets role PM and PM gets the company folder, so the folder is reachable
			// only through this pair of rows.
			CloudCompany.Query(root, "INSERT INTO SEC_USER_ROLES VALUES ('ann', 'PM')");
			CloudCompany.Query(root, "INSERT INTO SEC_ROLE_DATA_FOLDERS VALUES ('PM', '" + _folder + "')");
		}

		[Test]
		public void ValidCredentials_GoodOnesAreValid_BadOnesAreNot()
		{
			IVerifyCredentials connector = new VerifyCredentials();

			Assert.That(connector.ValidCredentials("ann", CloudCompany.Password("pw")).IsValid, Is.True);
			Assert.That(connector.ValidCredentials("ann", CloudCompany.Password("wrong")).IsValid, Is.False);
			// An unknown user fails even with the password that is valid for the known user.
			Assert.That(connector.ValidCredentials("bob", CloudCompany.Password("pw")).IsValid, Is.False);
		}

		[Test]
		public void ValidateConnection_OpensOnlyADataFolder()
		{
			IVerifyCredentials connector = new VerifyCredentials();

			Assert.That(connector.ValidateConnection("ann", CloudCompany.Password("pw"), _folder).IsValid, Is.True);
			// Appending "-missing" gives a folder that was never created or granted, so the same
			// good credentials must fail.
			Assert.That(connector.ValidateConnection("ann", CloudCompany.Password("pw"), _folder + "-missing").IsValid, Is.False);
		}

		[Test]
		public void VersionInfo_GivesTheInterfaceAndProductVersions()
		{
			// The test expects GetProductVersion to return the value stored here, so it is written
			// before the connector is made.
			Sage.Configuration.DataRegistry.CreateKeyedValueSet(Sage.Configuration.DataScope.Global, "ApplicationInfo", "MINOVIO").SetValue("MINOVIO", "Version", "25.1");
			IVersionInfo connector = new VersionInfo();

			// The interface version is expected to match the assembly that declares IVersionInfo,
			// not any registry value.
			Assert.That(connector.GetInterfaceVersion().Version, Is.EqualTo(typeof(IVersionInfo).Assembly.GetName().Version.ToString()));
			Assert.That(connector.GetProductVersion().Version, Is.EqualTo("25.1"));
		}
	}
}
