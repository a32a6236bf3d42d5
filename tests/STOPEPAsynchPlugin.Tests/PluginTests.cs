using System;
using System.IO;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using NUnit.Framework;
using PEPAsynchCommon;
using Sage.Configuration;
using STOPEPAsynchPlugin;

namespace STOPEPAsynchPlugin.Tests
{
	/// <summary>
	/// The plug-ins as the PEP uploader drives them: SupplementData, then PostUploadCallback with the upload's status.
	/// The data folder, the registry keys and the local web server (a listener on 127.0.0.1) are the test's own.
	/// </summary>
	[TestFixture, NonParallelizable]
	public class PluginTests
	{
		const string SolvinorKey = @"SOFTWARE\Sage\Solvinor Office";
		const string PepKey = @"SOFTWARE\Sage\PEP";
		string _folder;
		HttpListener _listener;
		Thread _server;

		[OneTimeSetUp]
		public void StartMachine()
		{
			_folder = Path.Combine(Path.GetTempPath(), "pep104-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);

			// Next(2000) gives 0 to 1999, so the port is between 47000 and 48999.
			int port = 47000 + new Random().Next(2000);
			_listener = new HttpListener();
			_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			_listener.Start();
			// The loop ends when GetContext throws after StopMachine closes the listener; the
			// thread is a background one, so it cannot keep the process alive.
			_server = new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = _listener.GetContext();
						// This header is the value the plug-ins report in the WebServer field.
						context.Response.Headers["Server"] = "Test-IIS/10.0";
						context.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true };
			_server.Start();
			// CommonMethods probes http://%COMPUTERNAME%/.
			Environment.SetEnvironmentVariable("COMPUTERNAME", "127.0.0.1:" + port);
		}

		[OneTimeTearDown]
		public void StopMachine()
		{
			_listener.Close();
			Registry.LocalMachine.DeleteSubKeyTree(SolvinorKey, false);
			Registry.LocalMachine.DeleteSubKeyTree(PepKey, false);
			Directory.Delete(_folder, true);
		}

		[SetUp]
		public void FreshState()
		{
			// A new subfolder per test, so anything the plug-ins store in these directories starts
			// empty each time.
			string dir = Path.Combine(_folder, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SolvinorKey))
				key.SetValue("LocalAppDataDirectory", dir);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PepKey))
				key.SetValue("PEPWSMessageDirectory", dir);
			// Null is written as an empty string, meaning no opt-out.
			SetPreference(null);
			SetInfo("InstallType", "Server");
			SetInfo("ClientId", "123456");
			SetInfo("ClientName", "Acme Builders");
			SetInfo("Version", "20.1.5 Acc");
			SetInfo("SuiteVersion", "20.1");
		}

		static void SetInfo(string key, string value)
		{
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "ApplicationInfo", "MINOVIO").SetValue("MINOVIO", key, value);
		}

		static void SetPreference(string value)
		{
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Preferences", "PREF_LOCATION_SYSTEM").SetValue("TSPref", "PEPOptOut", value ?? "");
		}

		[Test]
		public void AccountingVersionChangeIsSentOnceUntilTheVersionChangesAgain()
		{
			CheckAccountingPlugin plugin = new CheckAccountingPlugin();
			PEPData pd = new PEPData();
			Assert.IsTrue(plugin.SupplementData(pd));
			Assert.AreEqual("123456", pd.CustomEnvironmentFields["ClientId"]);
			Assert.AreEqual("123456", pd.SageIdentityAtlasID);
			Assert.AreEqual("Acme Builders", pd.CustomEnvironmentFields["ClientName"]);
			Assert.AreEqual("20.1.5 Acc", pd.CustomEnvironmentFields["Version"]);
			Assert.AreEqual("Server", pd.CustomEnvironmentFields["InstallType"]);
			Assert.AreEqual("Test-IIS/10.0", pd.CustomEnvironmentFields["WebServer"]);
			Assert.AreEqual("Not found", pd.CustomEnvironmentFields["DefaultWebSite"]);
			Assert.AreEqual("YOUR_PEP_APPLICATION_ID", pd.applicationIDOverride);

			// A successful upload records this version, so a new instance reading the same version
			// returns false.
			plugin.PostUploadCallback("UPLOAD_OK");
			Assert.IsFalse(new CheckAccountingPlugin().SupplementData(new PEPData()), "same version again");

			SetInfo("Version", "20.1.10 Acc");
			// "20.1.10" sorts before "20.1.5" as a string but is newer by number (10 > 5), and it
			// is expected to be sent.
			Assert.IsTrue(new CheckAccountingPlugin().SupplementData(new PEPData()), "a numerically newer version");
		}

		[Test]
		public void AccountingFailedUploadOrOptOutDecideWhatIsSent()
		{
			CheckAccountingPlugin plugin = new CheckAccountingPlugin();
			Assert.IsTrue(plugin.SupplementData(new PEPData()));
			// A failed upload records nothing, so the next instance sends the same data again.
			plugin.PostUploadCallback("UPLOAD_FAILED");
			Assert.IsTrue(new CheckAccountingPlugin().SupplementData(new PEPData()), "a failed upload is retried");

			// The surrounding spaces are expected to be ignored, still counting as an opt-out;
			// "Evaluate" is not one.
			SetPreference("  Decline ");
			Assert.IsFalse(new CheckAccountingPlugin().SupplementData(new PEPData()), "opted out");
			SetPreference("Evaluate");
			Assert.IsTrue(new CheckAccountingPlugin().SupplementData(new PEPData()));
		}

		[Test]
		public void AccountingSuiteOrRevisionChangeIsSent()
		{
			CheckAccountingPlugin plugin = new CheckAccountingPlugin();
			plugin.SupplementData(new PEPData());
			plugin.PostUploadCallback("UPLOAD_OK");

			// Same version number, but the suite changes from Acc to Est, with a trailing space.
			SetInfo("Version", "20.1.5 Est ");
			plugin = new CheckAccountingPlugin();
			Assert.IsTrue(plugin.SupplementData(new PEPData()), "another suite");
			plugin.PostUploadCallback("UPLOAD_OK");

			// Adding a revision suffix to the same version counts as a change.
			SetInfo("Version", "20.1.5 Est Rev1234.2");
			Assert.IsTrue(new CheckAccountingPlugin().SupplementData(new PEPData()), "an update where there was none");
		}

		[Test]
		public void EstimatingVersionChangeIsSentOnce()
		{
			// Stored under the name "20.1", which matches the suite version set in FreshState.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "ProductManifest", "Solvinor Office").SetValue("20.1", "EST_APP_STANDARD", "20.1.3");
			CheckEstimatingPlugin plugin = new CheckEstimatingPlugin();
			PEPData pd = new PEPData();
			Assert.IsTrue(plugin.SupplementData(pd));
			Assert.AreEqual("20.1.3", pd.CustomEnvironmentFields["EstimatingVersion"]);
			Assert.AreEqual("123456", pd.CustomEnvironmentFields["ClientId"]);

			plugin.PostUploadCallback("UPLOAD_OK");
			Assert.IsFalse(new CheckEstimatingPlugin().SupplementData(new PEPData()));

			// The extended edition wins over the standard one.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "ProductManifest", "Solvinor Office").SetValue("20.1", "EST_APP_EXTENDED", "20.1.4");
			pd = new PEPData();
			Assert.IsTrue(new CheckEstimatingPlugin().SupplementData(pd));
			Assert.AreEqual("20.1.4", pd.CustomEnvironmentFields["EstimatingVersion"]);
		}

		[Test]
		public void LicenceOverUseIsKeptAndSentAtMostOnceADay()
		{
			// Tag2 is "product:count"; the field stores it as "5:1", count then times.
			PEPData pd = new PEPData { Tag2 = "Acc:5" };
			Assert.IsTrue(new LicenseCountExceeded().SupplementData(pd), "never sent before");
			Assert.AreEqual("5:1", pd.ApplicationDataFields["Acc"]);
			Assert.IsFalse(pd.ApplicationDataFields.ContainsKey("TimeSpan"));
			Assert.IsNull(pd.Tag2);

			// The upload failed: a new instance reads the counts back from the .alc file and sends them again.
			pd = new PEPData { Tag2 = "Acc:7" };
			LicenseCountExceeded plugin = new LicenseCountExceeded();
			Assert.IsTrue(plugin.SupplementData(pd));
			// Traced: "Acc:7" after the unsent "5:1" gives "5:2", keeping the first count 5 and
			// raising the times from 1 to 2.
			Assert.AreEqual("5:2", pd.ApplicationDataFields["Acc"]);

			plugin.PostUploadCallback("UPLOAD_OK");
			// After a successful upload, even another product within 24 hours is not sent.
			Assert.IsFalse(new LicenseCountExceeded().SupplementData(new PEPData { Tag2 = "Est:3" }), "within 24 hours");
		}

		[Test]
		public void LicenceOverUseIgnoresMalformedTagsAndOptOut()
		{
			// No tag, or a tag without a colon, returns false; a non-numeric count throws
			// FormatException instead.
			Assert.IsFalse(new LicenseCountExceeded().SupplementData(new PEPData()));
			Assert.IsFalse(new LicenseCountExceeded().SupplementData(new PEPData { Tag2 = "Acc" }));
			Assert.Throws<FormatException>(() => new LicenseCountExceeded().SupplementData(new PEPData { Tag2 = "Acc:x" }));
			SetPreference("Decline");
			Assert.IsFalse(new LicenseCountExceeded().SupplementData(new PEPData { Tag2 = "Acc:5" }));
		}

		[Test]
		public void SimpleMessageAddsClientInstallAndWebInfo()
		{
			SimpleMessagePlugin plugin = new SimpleMessagePlugin("Hello");
			PEPData pd = new PEPData();
			Assert.IsTrue(plugin.SupplementData(pd));
			Assert.AreEqual("Hello", plugin.CommandID());
			Assert.AreEqual("Acme Builders", pd.CustomEnvironmentFields["ClientName"]);
			Assert.AreEqual("Test-IIS/10.0", pd.CustomEnvironmentFields["WebServer"]);
			Assert.IsTrue(pd.CustomEnvironmentFields.ContainsKey("InstalledWebBrowsers"));
		}

		[Test]
		public void BrowsersRegisteredWithoutADefaultValueAreStillReported()
		{
			const string browsers = @"Software\Clients\StartMenuInternet";
			// Creates a browser entry with no default value; the returned key is disposed at once.
			Registry.CurrentUser.CreateSubKey(browsers + @"\browser\shell\open\command").Dispose();
			try
			{
				PEPData pd = new PEPData();
				Assert.IsTrue(new SimpleMessagePlugin("x").SupplementData(pd));
				Assert.AreEqual("", pd.CustomEnvironmentFields["DefaultWebBrowser"]);
				// Each installed browser is listed as "name: value; ", with "Unknown" when no
				// value is registered.
				Assert.AreEqual("browser: Unknown; ", pd.CustomEnvironmentFields["InstalledWebBrowsers"]);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(browsers + @"\browser", false);
			}
		}

		[Test]
		public void WorkstationTakesRegistrationFromTheServerAndDropsANonNumericId()
		{
			// On a workstation a non-numeric ClientId stays in the field as is, while the identity
			// fields become "0" and "".
			SetInfo("InstallType", "Workstation");
			SetInfo("ClientId", "ABC-1");
			PEPData pd = new PEPData();
			Assert.IsTrue(new SimpleMessagePlugin("x").SupplementData(pd));
			Assert.AreEqual("ABC-1", pd.CustomEnvironmentFields["ClientId"]);
			Assert.AreEqual("0", pd.SageIdentityAtlasID);
			Assert.AreEqual("", pd.SageIdentityCustomerID);
			Assert.AreEqual("20.1.5 Acc", pd.CustomEnvironmentFields["Version"]);
			Assert.AreEqual("Workstation", pd.CustomEnvironmentFields["InstallType"]);
		}
	}
}
