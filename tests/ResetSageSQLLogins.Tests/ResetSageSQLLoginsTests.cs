/*
 * Loads ResetSageSQLLogins.exe from beside the test assembly and calls its non-public static
 * Program.Main by reflection with the console redirected, checking the exit code and the printed
 * text. SAGE_DATA_FOLDER points at a per-test temporary path, which TearDown clears and deletes if
 * the program created it.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace ResetSageSQLLogins.Tests
{
	[TestFixture]
	public class ResetSageSQLLoginsTests
	{
		private string dataFolder;
		private TextWriter console;

		[SetUp]
		public void SetUp()
		{
			dataFolder = Path.Combine(Path.GetTempPath(), "reset-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
			// Saved because the Main helper redirects the console; TearDown restores it.
			console = Console.Out;
		}

		[TearDown]
		public void TearDown()
		{
			Console.SetOut(console);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", null);
			if (Directory.Exists(dataFolder))
			{
				Directory.Delete(dataFolder, true);
			}
		}

		/// <summary>
		/// The args array is wrapped in an object[] so reflection passes it as Main's single
		/// string[] parameter.
		/// </summary>
		private static int Main(StringWriter output, params string[] args)
		{
			Console.SetOut(output);
			MethodInfo main = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(ResetSageSQLLoginsTests).Assembly.Location), "ResetSageSQLLogins.exe"))
					.GetType("ResetSageSQLLogins.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			return (int)main.Invoke(null, new object[] { args });
		}

		[Test]
		public void WrongArgumentCount_PrintsUsage_AndExitsWithMinusOne()
		{
			StringWriter output = new StringWriter();
			Assert.That(Main(output, "server", "sa"), Is.EqualTo(-1));
			StringAssert.Contains("Usage: ResetSageSQLLogins.exe \"SQLServer\" \"Login\" \"Password\"", output.ToString());
		}

		[Test]
		public void UnreachableServer_ExitsWithTheResetsErrorNumber()
		{
			StringWriter output = new StringWriter();
			// In SQL Server's "host,port" form this is port 1 on this machine, where the
			// connection is expected to fail.
			int exit = Main(output, "localhost,1", "sa", "secret");

			Assert.That(exit, Is.Not.EqualTo(0));
			StringAssert.Contains("Resetting Sage SQL Logins on server \"localhost,1\"", output.ToString());
			StringAssert.Contains("Failure.", output.ToString());
		}
	}
}
