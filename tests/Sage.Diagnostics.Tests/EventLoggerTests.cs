/*
 * Checks that EventLogger and a ReportErrorExceptionHandler subclass write to the Application
 * event log under the given source. An alert is written as Error and an informational message as
 * Information. A one-time setup sends Mono's event log to a new temp folder, so entries are read
 * back from files written only in this run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NUnit.Framework;

namespace Sage.Diagnostics.Tests
{
  [TestFixture]
  public class EventLoggerTests
  {
    [OneTimeSetUp]
    public void KeepTheEventLogInAFolder()
    {
      // Mono keeps the event log in files under this folder.
      var folder = Path.Combine(Path.GetTempPath(), "Sage.Diagnostics.Tests.EventLog." + Guid.NewGuid().ToString("N"));
      // Set once for the fixture, before any test opens the event log.
      Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
    }

    private static EventLogEntry LastEntry(string source)
    {
      // Takes the newest entry with this source; Last throws if there is none.
      return new EventLog("Application").Entries.Cast<EventLogEntry>().Last(e => e.Source == source);
    }

    [Test]
    public void MessageIsWrittenToTheApplicationLogUnderItsSource()
    {
      EventLogger.WriteMessage("DKMHandler", "Unable to open file.", MessageType.Alert);
      ((IEventLogger)new EventLogger()).WriteMessage("ServiceHost", "Started.", MessageType.Informational);

      var alert = LastEntry("DKMHandler");
      Assert.AreEqual("Unable to open file.", alert.Message);
      Assert.AreEqual(EventLogEntryType.Error, alert.EntryType);
      Assert.AreEqual(EventLogEntryType.Information, LastEntry("ServiceHost").EntryType);
    }

    private class ConnectionExceptionHandler : ReportErrorExceptionHandler
    {
      /// <summary>
      /// Supplies only the summary; the logged message still holds the exception text, as the test
      /// asserts.
      /// </summary>
      protected override void TranslateExceptionToErrorInfo(Exception e, ref ExceptionErrorInfo errorInfo)
      {
        errorInfo.ErrorSummary = "Unable to connect to the database.";
      }
    }

    [Test]
    public void ReportErrorHandlerReportsTheTranslatedErrorToTheEventLog()
    {
      var exception = new InvalidOperationException("login failed");
      // The exception's Source becomes the event log source of the reported entry.
      exception.Source = "Sage.Data.Sql";

      Assert.IsTrue(new ConnectionExceptionHandler().HandleException(exception));

      var entry = LastEntry("Sage.Data.Sql");
      Assert.AreEqual(EventLogEntryType.Error, entry.EntryType);
      StringAssert.StartsWith("Unable to connect to the database.", entry.Message);
      StringAssert.Contains("login failed", entry.Message);
    }
  }
}
