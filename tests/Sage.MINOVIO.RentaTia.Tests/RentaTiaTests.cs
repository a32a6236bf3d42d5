using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

namespace Sage.MINOVIO.RentaTia.Tests
{
	/// <summary>
	/// Starts Sage.MINOVIO.RentaTia.exe as setup does, with Mono's file event log and machine registry pointed at a
	/// folder of the test.
	/// </summary>
	[TestFixture]
	public class RentaTiaTests
	{
		private string _folder;

		[SetUp]
		public void MakeFolder()
		{
			_folder = Path.Combine(Path.GetTempPath(), "rentatia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
		}

		[TearDown]
		public void RemoveFolder()
		{
			Directory.Delete(_folder, true);
		}

		private string EventLogFolder
		{
			get { return Path.Combine(_folder, "eventlog"); }
		}

		private string Run()
		{
			string program = Path.Combine(Path.GetDirectoryName(typeof(RentaTiaTests).Assembly.Location), "Sage.MINOVIO.RentaTia.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program + "\"");
			start.UseShellExecute = false;
			start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + EventLogFolder;
			start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_folder, "registry");
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(start))
			{
				process.WaitForExit(60000);
				Assert.AreEqual(0, process.ExitCode);
			}
			// TEMP of the user's environment is not known here, so the run log lands at the root.
			return File.ReadAllText("/SageEventLogCreation.log");
		}

		private bool SourceExists(string source)
		{
			return Directory.Exists(Path.Combine(Path.Combine(EventLogFolder, "Sage Solvinor Office"), source));
		}

		private void RegisterSharedDirectory(string shared)
		{
			string key = Path.Combine(Path.Combine(_folder, "registry"), "LocalMachine/software/wow6432node/solvinor software");
			Directory.CreateDirectory(key);
			File.WriteAllText(Path.Combine(key, "values.xml"),
				"<values><value name=\"CollectionName\" type=\"string\">" + shared + "</value></values>");
		}

		[Test]
		public void LogAndSourcesAreCreated()
		{
			string shared = Path.Combine(_folder, "shared");
			string setup = Path.Combine(shared, "Application.LOB.ERP/Solvinor Office/SystemSetup");
			Directory.CreateDirectory(setup);
			File.WriteAllText(Path.Combine(setup, "EventLogSources.xml"),
				"<EventLogSource Name=\"Payroll\" />\n<!-- posting -->\n<EventLogSource Name=\"Posting\" />");
			RegisterSharedDirectory(shared);

			string firstLog = Run();
			Assert.IsTrue(SourceExists("UnhandledException"));
			StringAssert.Contains("The log Sage Solvinor Office does not exists, creating log", firstLog);

			// Mono's file event log can't set an overflow policy, so the first run ends there; the second finds the
			// log and goes on to the sources.
			string secondLog = Run();
			Assert.IsTrue(SourceExists("UnhandledException-Handled"));
			Assert.IsTrue(SourceExists("Payroll"));
			Assert.IsTrue(SourceExists("Posting"));
			StringAssert.Contains("Registered event sources for log \"Sage Solvinor Office\" were created successfully", secondLog);
		}
	}
}
