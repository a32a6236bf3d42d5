/*
 * Tests the log viewer's result set against a real log written once through the Log class, with
 * five entries in a fixed order. Each test opens a file through a LogViewer_Form and uses its
 * ResultSet. Open then waits for the background indexes before any assertions run. The tests check
 * counts, reads by position in both sort orders, text search, filtering by thread and by type, and
 * Refresh after blocks are appended. Tests that append blocks work on copies, so the shared log
 * keeps its five entries for every other test.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Diagnostics;

namespace LogViewer.Tests
{
    [TestFixture]
    public class LogResultSetTests
    {
        /// <summary>
        /// A fresh folder for each run, named with a new GUID, so runs never share or overwrite log
        /// files.
        /// </summary>
        string folder;
        string logFile;
        string workerThread;

        [OneTimeSetUp]
        public void WriteLog()
        {
            // The log is written by Sage.Diagnostics.Log, as a traced program writes it. Entries:
            // 0 and 1 and 4 on this thread, 2 and 3 on the thread "Worker".
            folder = Path.Combine(Path.GetTempPath(), "LogViewerTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            logFile = Path.Combine(folder, "test.slg");
            // The file name and both levels are set before the first entry. Otherwise entries
            // could go elsewhere, or information and warning entries could be dropped.
            Log.Settings.FileName = logFile;
            Log.Settings.InfoEnabled = true;
            Log.Settings.WarningEnabled = true;

            Log.Information("Log started for batch 1");
            Log.Information("Title: Month end");
            var worker = new Thread(() =>
            {
                Log.Information("posting batch 2");
                Log.Warning("batch 2 out of balance");
            }) { Name = "Worker" };
            worker.Start();
            // Joining before the last warning keeps the worker's two entries at positions 2 and 3,
            // ahead of entry 4. The indexes used in every test rely on that order.
            worker.Join();
            Log.Warning("batch 3 out of balance");
        }

        [OneTimeTearDown]
        public void RemoveFolder()
        {
            // An IOException, for example from a file still held open, is swallowed so cleanup
            // never fails the fixture.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The caller gets the form as well and disposes it after the result set. That is the order
        /// every test follows.
        /// </summary>
        static LogResultSet Open(string file, out LogViewer_Form form)
        {
            form = new LogViewer_Form(file);
            var resultSet = form.ResultSet;
            // The thread and type indexes are built in the background.
            for (var i = 0; i < 100 && resultSet.GetAllThreads().Count < 2; i++)
            {
                // The log has two threads, so polling stops once both are indexed, or after 100
                // tries of 50 ms (about 5 seconds).
                Thread.Sleep(50);
            }

            // The loop only watches the thread index, so this extra pause gives the rest of the
            // background indexing time to finish.
            Thread.Sleep(100);
            return resultSet;
        }

        [Test]
        public void ShowsTheEntriesTakesTheCaptionFromTheTitleAndRefreshAddsNewEntries()
        {
            // The test appends to the file, so it works on a copy and leaves the shared log at
            // five entries.
            var copy = Path.Combine(folder, "copy.slg");
            File.Copy(logFile, copy, true);
            LogViewer_Form form;
            using (var resultSet = Open(copy, out form))
            {
                Assert.That(resultSet.RecordCount, Is.EqualTo(5));
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(5));
                // Ascending position 3 is the worker's warning. Descending position 0 is the
                // newest entry, the last warning.
                Assert.That(resultSet.Read(3, SortOrder.Ascending).Data, Is.EqualTo("batch 2 out of balance"));
                Assert.That(resultSet.Read(0, SortOrder.Descending).Data, Is.EqualTo("batch 3 out of balance"));
                // The form's caption is the text after "Title: " in entry 1.
                Assert.That(form.Text, Is.EqualTo("Month end"));

                // Another entry block is appended, as the writer appends one.
                var bytes = File.ReadAllBytes(copy);
                // FileShare.ReadWrite is needed because the open result set still has the file
                // open.
                using (var stream = new FileStream(copy, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    // Writes the last RecordBlockSize bytes again, a copy of the final entry
                    // block, so the file grows by exactly one entry.
                    stream.Write(bytes, bytes.Length - resultSet.HeaderInformation.RecordBlockSize, resultSet.HeaderInformation.RecordBlockSize);
                }

                // Before Refresh the counts stay at 5. After it, both the total and the unfiltered
                // view count 6.
                resultSet.Refresh();
                Assert.That(resultSet.RecordCount, Is.EqualTo(6));
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(6));
            }

            form.Dispose();
        }

        [Test]
        public void FindNextEntryWithSearchTextFindsTheFirstMatchingEntryFromTheStartIndex()
        {
            LogViewer_Form form;
            using (var resultSet = Open(logFile, out form))
            {
                // The search ignores case: "BATCH 2" finds entry 2, "posting batch 2".
                Assert.That(resultSet.FindNextEntryWithSearchText(0, "BATCH 2"), Is.EqualTo(2));
                // The start index itself is checked first, so a match at 3 returns 3.
                Assert.That(resultSet.FindNextEntryWithSearchText(3, "batch"), Is.EqualTo(3));
                Assert.That(resultSet.FindNextEntryWithSearchText(4, "batch 3"), Is.EqualTo(4));
                // Both "batch 2" entries lie before index 4, and -1 shows that the search does not
                // wrap round to the start.
                Assert.That(resultSet.FindNextEntryWithSearchText(4, "batch 2"), Is.EqualTo(-1));
                // Entry 0's block starts with its id, "1", which its data holds too.
                Assert.That(resultSet.FindNextEntryWithSearchText(0, "1"), Is.EqualTo(0));
            }

            form.Dispose();
        }

        [Test]
        public void FiltersByThreadAndTypeAndSearchesWithinTheFilteredEntries()
        {
            LogViewer_Form form;
            using (var resultSet = Open(logFile, out form))
            {
                var worker = resultSet.Read(2, SortOrder.Ascending).ThreadDisplayName;
                // Only the "Worker (" prefix is checked; the rest of the display name is not
                // asserted.
                StringAssert.StartsWith("Worker (", worker);

                resultSet.FilteredThreads.Add(worker);
                // Filter lists take effect only when GetFilteredResults is called. Until then,
                // reads and sizes use the previous filter.
                resultSet.GetFilteredResults();
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(2));
                Assert.That(resultSet.Read(0, SortOrder.Ascending).Data, Is.EqualTo("posting batch 2"));
                // Descending position 0 is the last of the filtered entries, not of the whole log.
                Assert.That(resultSet.Read(0, SortOrder.Descending).Data, Is.EqualTo("batch 2 out of balance"));
                // An item past the filtered entries, as a list not yet shrunk asks for, shows the last one in either order.
                Assert.That(resultSet.Read(2, SortOrder.Ascending).Data, Is.EqualTo("batch 2 out of balance"));
                Assert.That(resultSet.Read(2, SortOrder.Descending).Data, Is.EqualTo("posting batch 2"));
                // The returned value is the position among the filtered entries.
                Assert.That(resultSet.FindNextEntryWithSearchText(0, "out of balance"), Is.EqualTo(1));
                // Entry 4 is on the main thread, so with only the worker selected the search finds
                // nothing.
                Assert.That(resultSet.FindNextEntryWithSearchText(0, "batch 3"), Is.EqualTo(-1));

                resultSet.FilteredTypes.Add("Warning");
                // The type filter narrows the thread filter. Of the worker's two entries only the
                // warning is left.
                resultSet.GetFilteredResults();
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(1));
                Assert.That(resultSet.Read(0, SortOrder.Ascending).Data, Is.EqualTo("batch 2 out of balance"));

                // Selecting every thread is the same as no thread filter.
                resultSet.FilteredThreads.Clear();
                resultSet.FilteredThreads.AddRange(resultSet.GetAllThreads());
                resultSet.GetFilteredResults();
                // With all threads selected, only the Warning filter applies, which keeps entries
                // 3 and 4. Ascending position 1 is therefore entry 4.
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(2));
                Assert.That(resultSet.Read(1, SortOrder.Ascending).Data, Is.EqualTo("batch 3 out of balance"));
            }

            form.Dispose();
        }

        [Test]
        public void FiltersWhileTheIndexesAreExtended()
        {
            var copy = Path.Combine(folder, "grow.slg");
            File.Copy(logFile, copy, true);
            LogViewer_Form form;
            using (var resultSet = Open(copy, out form))
            {
                // Filters on the worker thread, taking its display name from entry 2.
                resultSet.FilteredThreads.Add(resultSet.Read(2, SortOrder.Ascending).ThreadDisplayName);
                resultSet.GetFilteredResults();

                // 5000 more entries of the worker thread (ids 6 to 5005) are appended, then indexed in the
                // background while this thread keeps filtering.
                var blockSize = resultSet.HeaderInformation.RecordBlockSize;
                var block = new byte[blockSize];
                using (var stream = new FileStream(copy, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // Reads block 3, the worker's warning, as a template for the appended entries.
                    stream.Seek(3L * blockSize, SeekOrigin.Begin);
                    stream.Read(block, 0, blockSize);
                    // Blocks hold UTF-16 text padded with NUL characters, which TrimEnd removes.
                    var text = Encoding.Unicode.GetString(block).TrimEnd('\0');
                    // Keeps everything from the first '\x1F' onward, that is the block without its
                    // leading id.
                    var rest = text.Substring(text.IndexOf('\x1F'));
                    stream.Seek(0, SeekOrigin.End);
                    for (var id = 6; id <= 5005; id++)
                    {
                        block = new byte[blockSize];
                        // Each block is the template under a new hex id, for example 10 becomes
                        // "a". The rest of the block stays zero, as the padding above requires.
                        Encoding.Unicode.GetBytes(Convert.ToString(id, 16) + rest, 0, Convert.ToString(id, 16).Length + rest.Length, block, 0);
                        stream.Write(block, 0, blockSize);
                    }
                }

                // Refresh sees the new blocks and indexing carries on in the background, so the
                // filtered size grows over time.
                resultSet.Refresh();
                var deadline = DateTime.Now.AddSeconds(20);
                // Filters again and again while the index grows, up to 20 seconds, until all 2 +
                // 5000 worker entries are counted.
                while (resultSet.GetFilteredResultSize() < 5002 && DateTime.Now < deadline)
                {
                    resultSet.GetFilteredResults();
                }

                // Exactly 5002 shows that no entry was lost or counted twice while filtering ran
                // alongside indexing.
                Assert.That(resultSet.GetFilteredResultSize(), Is.EqualTo(5002));
            }

            form.Dispose();
        }
    }
}
