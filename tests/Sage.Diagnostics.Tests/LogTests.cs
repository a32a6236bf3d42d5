/*
 * Tests the Log file. A SetUpFixture turns on the LogAll global setting before any test runs. The
 * tests then write through InfoTrace, ScopeLogger and Log, and read the records back from
 * Log.Settings.FileName. ReadAll opens that file, sizes an array from RecordCount and reads every
 * record with its data.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.Diagnostics;

namespace Sage.Diagnostics.Tests
{
  [SetUpFixture]
  public class LogFlags
  {
    // The log reads its GlobalSettings flags once, so LogAll is set before any test runs. Mono has
    // no common documents folder, so GlobalSettings is a folder of the working directory: the
    // test's bin folder.
    [OneTimeSetUp]
    public void SetFlag()
    {
      Directory.SetCurrentDirectory(TestContext.CurrentContext.TestDirectory);
      Sage.GlobalSettings.Application.SetSetting("LogAll");
    }

    /// <summary>
    /// Removes the setting once all tests have run.
    /// </summary>
    [OneTimeTearDown]
    public void ClearFlag() => Sage.GlobalSettings.Application.ClearSetting("LogAll");
  }

  [TestFixture]
  public class LogTests
  {
    private static Log.Entry[] ReadAll()
    {
      var log = new Log(Log.Settings.FileName, false);
      var entries = new Log.Entry[log.RecordCount];
      for (var i = 0; i < entries.Length; i++)
      {
        entries[i] = log.ReadEntry(i, true);
      }

      return entries;
    }

    [Test]
    public void TraceLineReachesTheLogFileOfThisExecutable()
    {
      InfoTrace.WriteLine(this, "Loaded {0} rows.", 3);

      // The log file lies under the GlobalSettings application path.
      StringAssert.StartsWith(Sage.GlobalSettings.Application.GetPath(), Log.Settings.FileName);
      var entries = ReadAll();
      var last = entries[entries.Length - 1];
      Assert.AreEqual("Information", last.Type);
      // The trace text is prefixed with the full type name of the object passed in.
      Assert.AreEqual(typeof(LogTests).FullName + ": Loaded 3 rows.", last.Data);
      // Ids count from 1, so the last of n entries has Id n.
      Assert.AreEqual(entries.Length, last.Id, "entry n is block n");
      // The search matches regardless of case: "LOADED 3" is found in "Loaded 3".
      Assert.IsTrue(last.ContainsSearchText("LOADED 3"));
    }

    [Test]
    public void ScopeLoggerIndentsTheTracesInsideItsScope()
    {
      // The scope writes three entries: an entering arrow, the trace indented by four spaces, and
      // a leaving arrow of type Trace.
      using (new ScopeLogger())
      {
        Log.Trace("inside {0}", "scope");
      }

      var entries = ReadAll();
      var n = entries.Length;
      StringAssert.StartsWith("→", entries[n - 3].Data);
      Assert.AreEqual("    inside scope", entries[n - 2].Data);
      StringAssert.StartsWith("←", entries[n - 1].Data);
      Assert.AreEqual("Trace", entries[n - 1].Type);
    }

    [Test]
    public void EntryWithoutDataAndLongDataCutToItsBlock()
    {
      Log.Error(new string('x', 10000));
      var log = new Log(Log.Settings.FileName, false);
      // RecordCount is cast to int to index the newest record.
      var index = (int)log.RecordCount - 1;

      // Read without its data, an entry's Data is empty.
      Assert.AreEqual(string.Empty, log.ReadEntry(index, false).Data);
      var entry = log.ReadEntry(index, true);
      Assert.AreEqual("Error", entry.Type);
      // The 10000-character message is stored cut down: longer than 1000 characters but under half
      // the record block size.
      Assert.That(entry.Data.Length, Is.GreaterThan(1000).And.LessThan(log.HeaderInformation.RecordBlockSize / 2));
    }
  }
}
