/*
 * Calls JalroBex's Program.Main and its Environment class in the test process, catching console
 * output through Run. The cases cover the usage text on a bad verb or a missing server, Verify
 * failing unless the SkipVerifyEnvironment setting is set, and the report Record prints.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.JalroBex.Replicator;

namespace JalroBex.Tests
{
	[TestFixture]
	public class ProgramTests
	{
		/// <summary>
		/// Console.Out is restored in finally, so a throwing main still leaves the console as it
		/// was; the exit code comes back through out because the return value is the captured text.
		/// </summary>
		private static string Run(Func<int> main, out int exitCode)
		{
			TextWriter console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				exitCode = main();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>
		/// The first case has the unknown verb "Copy", the second lacks --Server; both expect exit
		/// code 1 and the usage text.
		/// </summary>
		[TestCase("Copy", "--Server", "srv", "--Database", "db")]
		[TestCase("Replicate", "--Database", "db")]
		public void ABadVerbOrAMissingServerPrintsTheUsage(params string[] args)
		{
			int exitCode;
			string output = Run(() => Program.Main(args), out exitCode);

			Assert.AreEqual(1, exitCode);
			StringAssert.Contains("Replicate", output);
			StringAssert.Contains("--server", output);
		}

		[Test]
		public void VerifyThrowsTheReasonsThisMachineFailsUnlessSkipped()
		{
			// Expects this machine to fail the checks, one of the reasons being that it is not
			// joined to a Windows domain.
			var x = Assert.Throws<InvalidOperationException>(Sage.JalroBex.Replicator.Environment.Verify);
			StringAssert.Contains("Must be joined to a Windows Domain", x.Message);

			// Cleared again in finally, so later tests see Verify fail as before.
			Sage.GlobalSettings.Application.SetSetting("SkipVerifyEnvironment");
			try
			{
				Assert.DoesNotThrow(Sage.JalroBex.Replicator.Environment.Verify);
			}
			finally
			{
				Sage.GlobalSettings.Application.ClearSetting("SkipVerifyEnvironment");
			}
		}

		[Test]
		public void RecordPrintsTheMachineReport()
		{
			int unused;
			string report = Run(() => { Sage.JalroBex.Replicator.Environment.Record(); return 0; }, out unused);

			StringAssert.StartsWith("JalroBex.exe Version", report);
			StringAssert.Contains("OS Name: ", report);
			StringAssert.Contains("System Total Physical Memory: ", report);
			StringAssert.Contains("Current Login account: " + Sage.Environment.User.Name(), report);
			StringAssert.Contains("Pervasive Max Microkernel Memory Usage percent: ", report);
		}
	}
}
