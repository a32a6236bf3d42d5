/*
 * Runs a copy of Refresh.exe under mono with MONO_IOMAP=all in a temporary root. SetUp copies the
 * program and its DLLs into root/bin, compiles a small tscfgins.exe that writes its arguments to
 * ran.txt, and builds Data with "Construction Sample Data" and an existing backup.1, plus
 * App/Accounting with Screen, Report/Sample and WinInst/Refresh holding two .xip zip archives. The
 * LocalMachine General key points at root\App. The GC code is expected to replace the construction
 * data, keep the old copy as backup.2 and run tscfgins with -fix_sample_data; BL is expected to
 * replace Report/Sample alone.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Microsoft.CSharp;
using Microsoft.Win32;
using NUnit.Framework;

namespace Refresh.Tests
{
	/// <summary>
	/// Runs Refresh.exe as installed: the registry names the application data folder, whose
	/// Accounting\WinInst\Refresh folder holds the .xip archives; tscfgins.exe sits beside the program.
	/// </summary>
	[TestFixture]
	public class RefreshTests
	{
		private const string GeneralKey = @"Software\Solvinor\General";
		private string root;
		private string app;

		[SetUp]
		public void SetUp()
		{
			root = Path.Combine(Path.GetTempPath(), "refresh-" + Guid.NewGuid().ToString("N"));
			app = Path.Combine(root, "bin");
			Directory.CreateDirectory(app);
			// The DLLs are copied with the program so it finds its dependencies when started from
			// bin.
			string built = Path.GetDirectoryName(typeof(frmMain).Assembly.Location);
			foreach (string file in Directory.GetFiles(built, "*.dll"))
			{
				File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
			}
			File.Copy(typeof(frmMain).Assembly.Location, Path.Combine(app, "Refresh.exe"));

			// tscfgins.exe records its arguments beside itself.
			CompilerParameters parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(app, "tscfgins.exe") };
			// The compiled program writes to its own base directory; the copy that actually runs
			// lives in root, so the tests read ran.txt from root, not bin.
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"/ran.txt\", string.Join(\" \", a)); } }");
			// A compile error would leave no tscfgins.exe, so setup stops here.
			Assert.That(results.Errors.HasErrors, Is.False);
			// The program checks "<folder>\tscfgins.exe" through MONO_IOMAP, but Mono starts that path
			// as it is written: a file whose name holds the backslash, beside the program folder.
			// (cp, because MONO_IOMAP would map the name back.)
			using (Process copy = Process.Start(new ProcessStartInfo("cp", "\"" + parameters.OutputAssembly + "\" \"" + root + "/bin\\tscfgins.exe\"") { UseShellExecute = false }))
			{
				copy.WaitForExit();
			}

			Directory.CreateDirectory(Path.Combine(root, "Data", "Construction Sample Data"));
			File.WriteAllText(Path.Combine(root, "Data", "Construction Sample Data", "master.abm"), "old");
			// With backup.1 already present, the next backup the program makes is expected to be
			// backup.2.
			Directory.CreateDirectory(Path.Combine(root, "Data", "Construction Sample Data.backup.1"));
			Directory.CreateDirectory(Path.Combine(root, "App", "Accounting", "Screen"));
			File.WriteAllText(Path.Combine(root, "App", "Accounting", "Screen", "Ts.scr"), "");
			string refresh = Path.Combine(root, "App", "Accounting", "WinInst", "Refresh");
			Directory.CreateDirectory(refresh);
			// The nested using blocks dispose the writer, then the archive, which writes the .xip
			// to disk with one entry, master.abm, holding "new".
			using (ZipArchive zip = ZipFile.Open(Path.Combine(refresh, "Ext GC DemoData.xip"), ZipArchiveMode.Create))
			using (StreamWriter writer = new StreamWriter(zip.CreateEntry("master.abm").Open()))
			{
				writer.Write("new");
			}
			Directory.CreateDirectory(Path.Combine(root, "App", "Accounting", "Report", "Sample"));
			// Expected to vanish when BL replaces the folder.
			File.WriteAllText(Path.Combine(root, "App", "Accounting", "Report", "Sample", "stale.txt"), "");
			using (ZipArchive zip = ZipFile.Open(Path.Combine(refresh, "Billing Sample data.xip"), ZipArchiveMode.Create))
			using (StreamWriter writer = new StreamWriter(zip.CreateEntry("billing.txt").Open()))
			{
				writer.Write("billing");
			}

			// Example: with root "/tmp/refresh-x", the value "/tmp/refresh-x\App" cut at its last
			// backslash leaves "/tmp/refresh-x", the folder that holds Data.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(GeneralKey))
			{
				// The program derives the folders by cutting at the last backslash.
				key.SetValue("Application Data Directory", root + @"\App");
				key.SetValue("Shared Directory", root + @"\App");
			}
		}

		[TearDown]
		public void TearDown()
		{
			Registry.LocalMachine.DeleteSubKeyTree(GeneralKey, false);
			Directory.Delete(root, true);
		}

		private void Run(string code)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "Refresh.exe") + "\" " + code) { UseShellExecute = false };
			// MONO_IOMAP=all lets the program's backslash paths and letter case map to the files
			// on disk.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(start))
			{
				// Only the exit within two minutes is checked; the results are read from disk
				// afterwards.
				Assert.That(process.WaitForExit(120000), Is.True);
			}
		}

		[Test]
		public void ConstructionCode_KeepsOldDataAsNextBackup_UnzipsDemoData_AndFixesIt()
		{
			Run("GC");

			string data = Path.Combine(root, "Data");
			Assert.That(File.ReadAllText(Path.Combine(data, "Construction Sample Data", "master.abm")), Is.EqualTo("new"));
			// The old data moved to backup.2 because backup.1 was taken.
			Assert.That(File.ReadAllText(Path.Combine(data, "Construction Sample Data.backup.2", "master.abm")), Is.EqualTo("old"));
			Assert.That(File.ReadAllText(Path.Combine(root, "ran.txt")), Is.EqualTo("-fix_sample_data"));
		}

		[Test]
		public void BillingCodeAlone_ReplacesBillingFolder_WithoutBackupOrConfigurationTool()
		{
			Run("BL");

			string sample = Path.Combine(root, "App", "Accounting", "Report", "Sample");
			Assert.That(File.Exists(Path.Combine(sample, "billing.txt")), Is.True);
			Assert.That(File.Exists(Path.Combine(sample, "stale.txt")), Is.False);
			// The construction data stays "old" and no ran.txt appears, so BL neither backs up nor
			// runs the tool.
			Assert.That(File.ReadAllText(Path.Combine(root, "Data", "Construction Sample Data", "master.abm")), Is.EqualTo("old"));
			Assert.That(File.Exists(Path.Combine(root, "ran.txt")), Is.False);
		}
	}
}
