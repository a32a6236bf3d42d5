/*
 * Runs PEP.exe under mono as a child process in a machine state built per test. SetUp makes a
 * temporary data folder holding PEPSettings.xml, names it in the product key, records a newer
 * accounting version in the PEP key, and starts an HttpListener on a free loopback port that
 * stores the first request body in uploaded and answers UPLOAD_OK. The tests check that body, the
 * version written back to the settings file and the removal of the in-progress marker; one drives
 * PEPUIForm in the test process instead. TearDown closes the listener and deletes the product key
 * tree and the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;
using Sage.PEP.ClientWrapper;

namespace PEP.Tests
{
	/// <summary>
	/// Runs the PEP client as installed: the product key names the data folder that holds
	/// PEPSettings.xml (key=value lines), the PEP key holds the installed versions, and the
	/// settings' TargetURL points at a listener on this machine that answers UPLOAD_OK.
	/// </summary>
	[TestFixture]
	public class PEPTests
	{
		private const string ProductKey = @"SOFTWARE\Sage\Solvinor Office";
		/// <summary>
		/// A subkey of ProductKey, so deleting the product tree in TearDown removes it too.
		/// </summary>
		private const string PepKey = @"SOFTWARE\Sage\Solvinor Office\PEP";
		private string dataFolder;
		private HttpListener listener;
		private string url;
		private string uploaded;

		[SetUp]
		public void SetUp()
		{
			dataFolder = Path.Combine(Path.GetTempPath(), "pep-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataFolder);
			// Binding to port 0 lets the system pick a free port; the probe is stopped so the
			// HttpListener can take that same port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			// HttpListener prefixes must end with a slash.
			url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/pep/";
			probe.Stop();
			uploaded = null;
			listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			// Armed once, so only the first request in a test is answered and uploaded holds that
			// one body.
			listener.BeginGetContext(Answer, null);

			// The settings record version 20.1 while the PEP key holds 20.2, which is the version
			// change the first test expects to be uploaded.
			File.WriteAllLines(Path.Combine(dataFolder, "PEPSettings.xml"), new[]
			{
				"MINOVIOAppId=APP-1", "TargetURL=" + url, "CurrentMINOVIOAccountingVersion=20.1"
			});
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey))
			{
				key.SetValue("LocalAppDataDirectory", dataFolder);
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PepKey))
			{
				key.SetValue("CurrentMINOVIOAccountingVersion", "20.2");
			}
		}

		/// <summary>
		/// EndGetContext throws when TearDown closes the listener while this wait is still pending;
		/// that case returns without touching uploaded.
		/// </summary>
		private void Answer(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
			}
			catch (Exception)
			{
				return;
			}
			using (StreamReader reader = new StreamReader(context.Request.InputStream))
			{
				uploaded = reader.ReadToEnd();
			}
			byte[] reply = Encoding.UTF8.GetBytes("UPLOAD_OK");
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}

		[TearDown]
		public void TearDown()
		{
			listener.Close();
			// Passing false means no exception when the key is already missing.
			Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
			Directory.Delete(dataFolder, true);
		}

		private int Run(string arguments)
		{
			// PEP.exe is looked for beside the assembly that holds PEPUIForm.
			string exe = Path.Combine(Path.GetDirectoryName(typeof(PEPUIForm).Assembly.Location), "PEP.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false };
			using (Process process = Process.Start(start))
			{
				Assert.That(process.WaitForExit(60000), Is.True);
				return process.ExitCode;
			}
		}

		[Test]
		public void AccountingCheck_NewVersion_UploadsData_AndRecordsTheVersion()
		{
			Assert.That(Run("/check:Accounting"), Is.EqualTo(0));

			StringAssert.Contains("ApplicationId=\"APP-1\" Check=\"/check:Accounting\"", uploaded);
			StringAssert.Contains("<AccountingVersion>20.2</AccountingVersion>", uploaded);
			// After a successful upload the new version is written into the settings file and the
			// in-progress marker is gone.
			Assert.That(File.ReadAllLines(Path.Combine(dataFolder, "PEPSettings.xml")), Has.Member("CurrentMINOVIOAccountingVersion=20.2"));
			Assert.That(File.Exists(Path.Combine(dataFolder, "PEPInProgress.txt")), Is.False);
		}

		[Test]
		public void AccountingCheck_SameVersion_OrOptedOut_UploadsNothing()
		{
			// Setting the registry to the version the settings already hold means no change, so
			// nothing is expected to be sent.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PepKey))
			{
				key.SetValue("CurrentMINOVIOAccountingVersion", "20.1");
			}
			Assert.That(Run("/check:Accounting"), Is.EqualTo(0));
			Assert.That(uploaded, Is.Null);

			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PepKey))
			{
				key.SetValue("CurrentMINOVIOAccountingVersion", "20.2");
				// The version differs again, but the opt-out value is expected to stop the upload.
				key.SetValue("CustomerOptOut", "1");
			}
			Assert.That(Run("/check:Accounting"), Is.EqualTo(0));
			Assert.That(uploaded, Is.Null);
		}

		[Test]
		public void Migration_UploadsItsCountsAndResult_EvenWithoutVersionChange()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PepKey))
			{
				key.SetValue("CurrentMINOVIOAccountingVersion", "20.1");
			}
			// The version is left unchanged, yet a migration report is expected to be sent; the
			// quotes around /result keep it as one argument.
			Assert.That(Run("/Migration:Server /source:Pervasive /target:SQL /failure:1 /success:12 \"/result:Done\""), Is.EqualTo(0));

			StringAssert.Contains("<Migration Type=\"Server\" Source=\"Pervasive\" Target=\"SQL\" Failures=\"1\" Successes=\"12\"><Result>Done</Result>", uploaded);
		}

		[Test]
		public void Form_UploadsAndWritesTheCollectedXml()
		{
			string xmlFile = Path.Combine(dataFolder, "out.xml");
			// Show and DoEvents let the form create its controls before they are looked up by
			// name; output is switched on and the file named before Write, then Upload posts to
			// the listener.
			using (PEPUIForm form = new PEPUIForm("/check:Accounting"))
			{
				form.Show();
				Application.DoEvents();
				((CheckBox)form.Controls["m_cbOutput"]).Checked = true;
				form.Controls["m_textboxFile"].Text = xmlFile;
				((Button)form.Controls["btnWrite"]).PerformClick();
				((Button)form.Controls["btnUpload"]).PerformClick();

				StatusStrip status = (StatusStrip)form.Controls["stsStrip"];
				Assert.That(status.Items[0].Text, Is.EqualTo("Upload succeeded."));
			}
			StringAssert.Contains("Check=\"/check:Accounting\"", File.ReadAllText(xmlFile));
			StringAssert.Contains("Check=\"/check:Accounting\"", uploaded);
		}
	}
}
