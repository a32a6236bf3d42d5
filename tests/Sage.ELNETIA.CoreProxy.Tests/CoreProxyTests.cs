/*
 * Runs the report proxy end to end, then its report upgrader. The first test starts this test
 * assembly under mono as a separate process whose ProxyRun entry drives the proxy, and compares
 * the steps it prints and the PDF it writes. The second upgrades an old-version report, fails on a
 * file that is not a report, and reads that id's log and statistics back as XML.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NUnit.Framework;
using Sage.ELNETIA.CoreProxy.Reporting;
using Sage.MINOVIO.Core.Reporting;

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
			// The report is plain text: a version line, a title and one parameter field.
			File.WriteAllLines(report, new[] { "Crystal Reports 14.0", "ReportTitle=AP Aging", "ParameterField=Year" });
			string pdf = Path.Combine(folder, "Aging.pdf");

			// Runs the assembly with "run", the report and the PDF path; ProxyRun takes the paths
			// as arguments 1 and 2.
			ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" run \"{1}\" \"{2}\"", typeof(ProxyRun).Assembly.Location, report, pdf))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			// The child process gets its own event log folder inside the temp folder.
			start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(folder, "EventLog");
			using (Process proxy = Process.Start(start))
			{
				// Output is read to the end before waiting, so the child cannot block on a full
				// pipe.
				string output = proxy.StandardOutput.ReadToEnd();
				Assert.That(proxy.WaitForExit(30000), Is.True, output);
				// NamedPipe lines are dropped, and the remaining lines must arrive in exactly this
				// order.
				Assert.That(output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).Where(l => !l.StartsWith("NamedPipe")),
					Is.EqualTo(new[] { "ready", "exported", "Print Preview - AP Aging", "closed" }));
			}

			string exported = File.ReadAllText(pdf);
			// The PDF holds the report title and the parameter value that ProxyRun set.
			Assert.That(exported, Does.StartWith("%PDF").And.Contain("AP Aging").And.Contain("Year = 2024"));
		}

		[Test]
		public void UpgraderServiceUpgradesAnOldReportAndLogsAndCountsTheFileItCouldNotLoad()
		{
			string folder = Path.Combine(Path.GetTempPath(), "coreproxy-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string report = Path.Combine(folder, "Aging.rpt"), notes = Path.Combine(folder, "Notes.rpt");
			File.WriteAllLines(report, new[] { "Crystal Reports 8.5", "ReportTitle=AP Aging" });
			File.WriteAllText(notes, "notes");
			CrystalReportUpgraderService upgrader = new CrystalReportUpgraderService();
			// Both calls share this id, so their log and statistics are collected together.
			string id = Guid.NewGuid().ToString();

			// The old report upgrades, while Notes.rpt, which is not a report, fails.
			Assert.That(upgrader.UpgradeCrystalReport(id, report, true, 1), Is.True);
			Assert.That(upgrader.UpgradeCrystalReport(id, notes, true, 2), Is.False);

			// The version line is rewritten in place.
			Assert.That(File.ReadLines(report).First(), Is.EqualTo("Crystal Reports 14.0"));
			XElement[] log = XElement.Parse(upgrader.GetLogAsXML(id)).Elements("Entry").ToArray();
			Assert.That(log.Select(e => (string)e.Attribute("Success")), Is.EqualTo(new[] { "true", "false" }));
			Assert.That(log[0].Value, Does.Contain("from version 8.5"));
			CrystalReportsStatistics statistics = new CrystalReportsStatistics();
			statistics.AddFromXML(upgrader.GetStatisticsAsXML(id));
			Assert.That(statistics.SuccessfulReportFilenames, Is.EqualTo(new[] { report }));
			// The single exception entry is marked as having happened while the report was
			// loading.
			Assert.That(statistics.ExceptionEntries.Single().LoadingReport, Is.True);
		}
	}
}
