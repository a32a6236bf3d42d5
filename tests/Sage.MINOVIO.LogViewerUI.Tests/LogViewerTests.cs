/*
 * Tests the log setup row filter and quick log entries, giving each test a fresh data folder.
 * FilterLogTypes runs the filter over a table of log type ids 1, 5 and 7 passed in through a
 * working set, and returns the ids left.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.AOF;
using Sage.Configuration;
using Sage.MINOVIO.Logging;

namespace Sage.MINOVIO.LogViewerUI.Tests
{
	[TestFixture]
	public class LogViewerTests
	{
		[SetUp]
		public void SetUp()
		{
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(Path.GetTempPath(), "logviewer-" + Guid.NewGuid().ToString("N")));
		}

		private static int[] FilterLogTypes()
		{
			DataTable logTypes = new DataTable();
			logTypes.Columns.Add("LTID", typeof(int));
			foreach (int id in new[] { 1, 5, 7 })
				logTypes.Rows.Add(id);
			WorkingSet workingSet = new WorkingSet();
			workingSet.AddValue("DataTable", logTypes);
			// The filter works on the table in place, so the ids read back afterwards are those it
			// kept.
			new MinovioLogSetupRowFilter().Activate(workingSet);
			return logTypes.Rows.Cast<DataRow>().Select(r => (int)r["LTID"]).ToArray();
		}

		[Test]
		public void LogSetupHidesTheProjectLogTypeOnlyWhenProjectManagementIsNotInstalled()
		{
			IKeyedValues apps = DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications");
			apps.SetValue("Applications", "JC", "Job Cost");
			// With only JC registered, id 5 is removed; once PJ is added, all three ids remain.
			Assert.That(FilterLogTypes(), Is.EqualTo(new[] { 1, 7 }));

			apps.SetValue("Applications", "PJ", "Project Management");
			Assert.That(FilterLogTypes(), Is.EqualTo(new[] { 1, 5, 7 }));
		}

		[Test]
		public void AQuickLogEntryIsWrittenAndLogTypesAreLoggedUnlessTurnedOff()
		{
			QuickLogEntry log = new QuickLogEntry();
			// Log returns the id under which the entry is stored, used below as the key in the
			// QuickLog set.
			string id = log.Log("Import", "Imported 3 rows", "", 2, 0, "");

			IKeyedValues entries = DataRegistry.CreateKeyedValueSet(DataScope.Global, "Logs", "QuickLog");
			Assert.That(entries.GetValue(id, "Message"), Is.EqualTo("Imported 3 rows"));
			Assert.That(log.LogTypeSelected(2), Is.True);
			// A log type with no setting counts as selected; storing "0" for type 2 in LogSetup
			// turns it off.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Logs", "LogSetup").SetValue("LogTypes", "2", "0");
			Assert.That(log.LogTypeSelected(2), Is.False);
		}
	}
}
