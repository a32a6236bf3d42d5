using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NUnit.Framework;

namespace Sage.ELNETIA.CoreProxy.Tests
{
	[TestFixture]
	public class CoreProxyTests
	{
		[Test]
		public void ProxyGetsReadyExportsAReportToPdfPreviewsItAndEndsWhenThePreviewClosesWithKillProxyOnClose()
		{
			string folder = Path.Combine(Path.GetTempPath(), "coreproxy-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string report = Path.Combine(folder, "Aging.rpt");
			File.WriteAllLines(report, new[] { "Crystal Reports 14.0", "ReportTitle=AP Aging", "ParameterField=Year" });
			string pdf = Path.Combine(folder, "Aging.pdf");

			ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" run \"{1}\" \"{2}\"", typeof(ProxyRun).Assembly.Location, report, pdf))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(folder, "EventLog");
			using (Process proxy = Process.Start(start))
			{
				string output = proxy.StandardOutput.ReadToEnd();
				Assert.That(proxy.WaitForExit(30000), Is.True, output);
				Assert.That(output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).Where(l => !l.StartsWith("NamedPipe")),
					Is.EqualTo(new[] { "ready", "exported", "Print Preview - AP Aging", "closed" }));
			}

			string exported = File.ReadAllText(pdf);
			Assert.That(exported, Does.StartWith("%PDF").And.Contain("AP Aging").And.Contain("Year = 2024"));
		}
	}
}
