/*
 * Starts TS.exe from the test's own folder and checks that it exits within 20 seconds while the
 * desktop it launched keeps running. The desktop saves its task configuration each time it starts,
 * so a newer write time shows that it ran; the test polls for this up to 60 times, every 500 ms.
 * Afterwards it kills each new process whose /proc command line names Desktop.exe.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using NUnit.Framework;

namespace TS.Tests
{
	[TestFixture]
	public class TSTests
	{
		[Test]
		public void TSStartsTheDesktopOfItsFolderAndExitsWithoutWaiting()
		{
			string folder = Path.GetDirectoryName(typeof(TSTests).Assembly.Location);
			// The desktop brings its task configuration up to date, and saves it, every time it starts.
			string configuration = Path.Combine(folder, "Config", "Desktop", "TaskConfiguration.xml");
			DateTime saved = File.GetLastWriteTimeUtc(configuration);
			HashSet<int> before = new HashSet<int>(Process.GetProcesses().Select(p => p.Id));

			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(folder, "TS.exe")) { UseShellExecute = false, WorkingDirectory = folder };
			using (Process ts = Process.Start(start))
			{
				Assert.That(ts.WaitForExit(20000), Is.True, "TS exits while the desktop runs");
			}
			for (int i = 0; i < 60 && File.GetLastWriteTimeUtc(configuration) == saved; i++)
			{
				Thread.Sleep(500);
			}

			Assert.That(File.GetLastWriteTimeUtc(configuration), Is.GreaterThan(saved), "the desktop started");
			foreach (Process process in Process.GetProcesses().Where(p => !before.Contains(p.Id)))
			{
				string commandLine = "/proc/" + process.Id + "/cmdline";
				if (File.Exists(commandLine) && File.ReadAllText(commandLine).Contains("Desktop.exe"))
				{
					process.Kill();
				}
			}
		}
	}
}
