/*
 * Runs the Controller program in a separate mono process with a fresh id and checks its output.
 * Controller returns 3 if the host does not end the process, so an exit code of 0 shows the host
 * ended it after the mutex was released. The host's id must also be gone from the registry
 * afterwards.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using NUnit.Framework;
using Sage.Configuration;
using Sage.Messaging;

namespace TSMessagingHostProcess.Tests
{
	[TestFixture]
	public class MessagingHostProcessTests
	{
		[Test]
		public void HostPublishesItselfAndExitsWhenTheControllerReleasesItsMutex()
		{
			string controllerId = Guid.NewGuid().ToString();
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Controller).Assembly.Location + "\" " + controllerId)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			using (Process process = Process.Start(start))
			{
				// All output is read before waiting, so the child process cannot block on a full
				// pipe.
				string output = process.StandardOutput.ReadToEnd();
				Assert.IsTrue(process.WaitForExit(30000));

				Assert.AreEqual(0, process.ExitCode, output);
				StringAssert.Contains("ready=True", output);
				StringAssert.IsMatch("hostId=[0-9a-f-]{36}", output);
				StringAssert.Contains("response=<MessageResponses", output);
				StringAssert.Contains("running=True", output);
			}
			Assert.IsNull(new RegistryHelper(RegistryHive.CurrentUser, MessagingHostProcessController.HOST_ID_KEY).GetKeyValue("TSMessagingHostProcess3"));
		}
	}
}
