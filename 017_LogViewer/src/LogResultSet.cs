using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LogViewer
{
    class LogResultSet : IDisposable
    {
        static readonly string[] knownTypes = new string[11] {
            "Trace",
            "Diagnostic",
            "Information",
            "Detail",
            "Environment",
            "Configuration",
            "Warning",
            "Error",
            "Exception",
            "SQL",
            "SQLWarning"
        };

        /// <summary>
        /// Only true if the Log file was in use when it was opened.
        /// </summary>
        public bool InUse { get; private set; }

        bool autoRefreshEnabled = false;

        /// <summary>
        /// Determines if the Virtual List View should auto update tailling the
        /// latest entries in the log.
        /// </summary>
        public bool AutoRefreshEnabled
        {
            get { return autoRefreshEnabled; }
            set
            {
                autoRefreshEnabled = value;
                if (autoRefreshEnabled)
                {
                    // Setting the event lets the auto update loop pass its wait. Resetting it
                    // makes the loop block after its current cycle.
                    autoUpdateEnabled.Set();
                }
                else
                {
                    autoUpdateEnabled.Reset();
                }
            }
        }
        /// <summary>
        /// The thread that will be used to signal and/or wait for auto updating the Virtual List View to tail the log.
        /// </summary>
        Task AutoUpdateThread;
        /// <summary>
        /// An Auto Reset event that will be used to signal to the <see cref="AutoUpdateThread"/> if it should update the Virtual List View
        /// with the latest results of tailing the log.  It will be set to true if <see cref="AutoRefreshEnabled"/> is set to true, and reset
        /// to false if <see cref="AutoRefreshEnabled"/> is set to false.
        /// </summary>
        AutoResetEvent autoUpdateEnabled = new AutoResetEvent(false);
        /// <summary>
        /// The sleep time in seconds between attempts to automatically update the Virtual List View with the latest results of tailing the log.
        /// </summary>
        public int AutoResetIntervalInSeconds { get; set; } = 10;
        /// <summary>
        /// Used to stop the <see cref="AutoUpdateThread"/>.
        /// </summary>
        CancellationTokenSource AutoUpdateCancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// The thread that will be used to signal and/or wait for building the Filter Indexes after the log file is loaded.
        /// </summary>
        Task BuildIndexThread;

        /// <summary>
        /// An Auto Reset event that will be used to signal to the <see cref="BuildIndexThread"/> if it should try to index the log entries
        /// to improve the filter experience.
        /// </summary>
        AutoResetEvent buildIndexEnabled = new AutoResetEvent(false);
        /// <summary>
        /// Used to stop the <see cref="BuildIndexThread"/>.
        /// </summary>
        CancellationTokenSource BuildIndexCancellationTokenSource = new CancellationTokenSource();

        LogViewer_Form LVF;
        Sage.Diagnostics.Log Log;

        Object entryCacheLock = new object();
        SortedDictionary<int, Sage.Diagnostics.Log.Entry> entryCache = new SortedDictionary<int, Sage.Diagnostics.Log.Entry>();
        List<int> filteredResults = new List<int>();

        public List<string> FilteredTypes = new List<string>();
        public List<string> FilteredThreads = new List<string>();

        public Dictionary<string, Color> ThreadColors = new Dictionary<string, Color>();
        Stack<Color> AvailableThreadColors = new Stack<Color>();

        Int32 lastIndexPosition = 0;

        Object buildIndexLock = new object();
        // Guards threadIndex, typeIndex and ThreadColors, which the index thread extends while other threads read them.
        Object indexLock = new object();
        Dictionary<string, List<Int32>> threadIndex = new Dictionary<string, List<Int32>>();
        Dictionary<string, List<Int32>> typeIndex = new Dictionary<string, List<Int32>>();

        bool firstTimeBuildingIndexes = true;

        public LogResultSet(string logFileName, LogViewer_Form lvf)
        {
            // InUse is checked before the log is opened here.
            InUse = Sage.IO.File.InUse(logFileName);
            Log = new Sage.Diagnostics.Log(logFileName, false);

            LVF = lvf;

            LoadThreadColorArray();
            FindTitleEntry();

            // Setup the Build Index Thread
            BuildIndexThread = Task.Run(() =>
            {
                while (!BuildIndexCancellationTokenSource.IsCancellationRequested)
                {
                    // This blocks until Refresh or Dispose sets the event. The Reset then drops
                    // any signal that came in meanwhile, so several Refresh calls made while a
                    // pass is running lead to only one more pass.
                    buildIndexEnabled.WaitOne();
                    buildIndexEnabled.Reset();
                    BuildIndexGuts(BuildIndexCancellationTokenSource.Token);
                    // Thread colours are shown only once, after the first pass that was not
                    // cancelled.
                    if (!BuildIndexCancellationTokenSource.IsCancellationRequested && firstTimeBuildingIndexes)
                    {
                        firstTimeBuildingIndexes = false;
                        LVF.ShowThreadColors(true);
                    }
                }
            },
                BuildIndexCancellationTokenSource.Token
            );

            // Setup the Auto Refresh Thread
            AutoUpdateThread = Task.Run(() =>
            {
                while (!AutoUpdateCancellationTokenSource.IsCancellationRequested)
                {
                    Refresh();
                    // The auto-reset event clears itself when this wait returns, so it is set
                    // again right away. That keeps the loop running every interval while auto
                    // refresh is on. Once AutoRefreshEnabled resets it, the loop does one more
                    // refresh and then blocks here.
                    autoUpdateEnabled.WaitOne();

                    // Signal again, then wait for the interval
                    autoUpdateEnabled.Set();
                    // This sleeps for the interval but wakes early when the token is cancelled, so
                    // Dispose does not wait out the delay. With the default 10 the wait is 10000
                    // ms.
                    AutoUpdateCancellationTokenSource.Token.WaitHandle.WaitOne(AutoResetIntervalInSeconds * 1000);
                }
            },
                AutoUpdateCancellationTokenSource.Token
            );
        }

        public void Refresh()
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                Log.UpdateRecordCount();
                LVF.SetVirtualListSize(GetFilteredResultSize());
                buildIndexEnabled.Set();
            }
        }

        public string FileName { get { return Log.FileName; } }
        public Int32 RecordCount { get { return (Int32)Log.RecordCount; } }

        public void UpdateRecordCount()
        {
            Log.UpdateRecordCount();
        }

        public Sage.Diagnostics.Log.Header HeaderInformation
        {
            get
            {
                return Log.HeaderInformation;
            }
        }

        public Sage.Diagnostics.Log.Entry Read(Int32 virtualListViewItemIndex, SortOrder sortOrder)
        {
            Int32 entryNumber = ConvertItemIndexToRecordEntryNumber(virtualListViewItemIndex, sortOrder);

            Sage.Diagnostics.Log.Entry retVal = null;

            // The lock guards the cache, because Read is called both from the constructor and from
            // the list view.
            lock (entryCacheLock)
            {
                if (!entryCache.TryGetValue(entryNumber, out retVal))
                {
                    retVal = Log.ReadEntry(entryNumber, true);
                    entryCache.Add(entryNumber, retVal);
                }
                else
                {
                    // Clean up the cache.  Remove anything not within 1024 entries of the current record (up or down)
                    var candidatesForCacheRemoval = entryCache.Where(x => x.Key < Math.Max(0, entryNumber - 1024) || x.Key > entryNumber + 1024).ToArray();

                    foreach (var item in candidatesForCacheRemoval)
                    {
                        entryCache.Remove(item.Key);
                    }
                }
            }
            

            // Reading a title entry also sets the form caption. Substring(7) skips the 7
            // characters of "Title: ".
            if (retVal.Data.StartsWith("Title: "))
            {
                LVF.Text = retVal.Data.Substring(7);
            }

            return retVal;
        }

        private void FindTitleEntry()
        {
            // This scans from index 1 up to the smaller of 200 and the record count, stopping at
            // the first title. The caption is set by the side effect in Read, not here.
            for (Int32 i = 1; i < Math.Min(200, RecordCount); i++)
            {
                var entry = Read(i, SortOrder.Ascending);
                if (entry.Data.StartsWith("Title: "))
                {
                    return;
                }
            }
        }

        private void BuildIndexGuts(CancellationToken token)
        {
            // If the Monitor can be entered, only then let the following lock be called, otherwise the thread just goes off
            // and waits at the top and when this method is called again, it will get triggered on the next run.
            if (Monitor.TryEnter(buildIndexLock))
            {
                try
                {
                    Int32 recordCount = (Int32)Log.RecordCount;
                    // Each pass reads only the entries from lastIndexPosition up to the current
                    // record count, so earlier entries are never indexed again. When the count has
                    // not changed, nothing is read and the filter state is left as it is.
                    if (lastIndexPosition != recordCount)
                    {
                        // Filtering is turned off while the indexes are being extended. It is
                        // turned back on only after a full pass has stored the new position.
                        LVF.SetFilterState(false);

                        using (var stream = new System.IO.FileStream(Log.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite, 16384, System.IO.FileOptions.SequentialScan))
                        {
                            for (Int32 i = lastIndexPosition; i < recordCount; i++)
                            {
                                if (AutoUpdateCancellationTokenSource.IsCancellationRequested)
                                {
                                    return;
                                }

                                var entry = Log.ReadEntry(i, false, stream);

                                lock (indexLock)
                                {
                                    List<Int32> indexes;

                                    if (!threadIndex.TryGetValue(entry.ThreadDisplayName, out indexes))
                                    {
                                        // Capacity is set to the full record count, so the list never
                                        // has to grow during a pass.
                                        indexes = new List<Int32>(recordCount);
                                        threadIndex.Add(entry.ThreadDisplayName, indexes);
                                        // The first time a thread name appears, it takes the next
                                        // colour from the stack. Once the stack is empty, every new
                                        // thread gets White.
                                        ThreadColors.Add(entry.ThreadDisplayName, PopThreadColor());
                                    }

                                    // Indexes hold Id - 1. For example, Id 1 is stored as 0, the same
                                    // index an unfiltered ascending list uses for that entry.
                                    indexes.Add((Int32)entry.Id - 1);

                                    if (!typeIndex.TryGetValue(entry.Type, out indexes))
                                    {
                                        indexes = new List<Int32>(recordCount);
                                        typeIndex.Add(entry.Type, indexes);
                                    }

                                    indexes.Add((Int32)entry.Id - 1);
                                }
                            }
                        }

                        lastIndexPosition = recordCount;

                        LVF.SetFilterState(true);
                    }
                }
                finally
                {
                    Monitor.Exit(buildIndexLock);
                }
            }
        }

        private Int32 ConvertItemIndexToRecordEntryNumber(Int32 itemIndex, SortOrder sortDirection)
        {
            if (!HasThreadFilter() && !HasTypeFilter())
            {
                if (sortDirection == SortOrder.Ascending || sortDirection == SortOrder.None)
                {
                    return itemIndex;
                }
                else
                {
                    // Descending order mirrors the index. With 100 records, item 0 maps to 99 and
                    // item 99 maps to 0.
                    return (Int32)Log.RecordCount - itemIndex - 1;
                }
            }
            else
            {
                // There is a filter applied so we need to use the results from the filter to extract the index.

                // Called on first use to find the initial results if any filters are set.
                if (filteredResults.Count == 0)
                {
                    GetFilteredResults();
                }

                if (sortDirection == SortOrder.Ascending || sortDirection == SortOrder.None)
                {
                    if (itemIndex >= filteredResults.Count)
                    {
                        itemIndex = filteredResults.Count - 1;
                    }

                    return filteredResults[itemIndex];
                }
                else
                {
                    if (itemIndex >= filteredResults.Count)
                    {
                        itemIndex = filteredResults.Count - 1;
                    }

                    // This mirrors the index within the filtered list the same way: with 10
                    // results, item 0 maps to the last one.
                    return filteredResults[filteredResults.Count - itemIndex - 1];
                }
            }
        }

        public Int32 FindNextEntryWithSearchText(Int32 startIndex, string searchText)
        {
            if (!HasThreadFilter() && !HasTypeFilter())
            {
                using (var stream = new System.IO.FileStream(Log.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    Int32 recordBlockSize = Log.HeaderInformation.RecordBlockSize;
                    // Entry i is block i + 1, after the header block, so reading starts at startIndex's block.
                    stream.Seek((long)(startIndex + 1) * recordBlockSize, System.IO.SeekOrigin.Begin);

                    for (Int32 i = startIndex; i < Log.RecordCount; i++)
                    {
                        byte[] data = new byte[recordBlockSize];
                        stream.Read(data, 0, recordBlockSize);

                        // Each block is decoded as UTF-16 text before the case-insensitive search.
                        var value = System.Text.Encoding.Unicode.GetString(data);
                        if (value.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return i;
                        }
                    }
                }
            }
            else
            {
                if (filteredResults.Count == 0)
                {
                    // We didn't find anything using the filter, so no search text will be found
                    return -1;
                }
                else
                {
                    // The stream opened here is shared by every ReadEntry call in this loop. The
                    // returned value is a position in filteredResults, not a record number.
                    using (var stream = new System.IO.FileStream(Log.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        for (Int32 i = startIndex; i < filteredResults.Count; i++)
                        {
                            var indexOfFilteredResult = filteredResults[i];
                            var entry = Log.ReadEntry(indexOfFilteredResult, true, stream);
                            if (entry.ContainsSearchText(searchText))
                            {
                                return i;
                            }
                        }
                    }
                }
            }

            return -1;
        }
        
        public Int32 GetFilteredResultSize()
        {
            if (!HasThreadFilter() && !HasTypeFilter())
            {
                return (Int32)Log.RecordCount;
            }
            else
            {
                if (filteredResults.Count == 0)
                {
                    GetFilteredResults();
                }

                return filteredResults.Count;
            }
        }
        public List<string> GetAllThreads()
        {
            lock (indexLock)
            {
                return threadIndex.Keys.ToList();
            }
        }
        public List<string> GetAllTypes()
        {
            List<string> retVal;
            lock (indexLock)
            {
                retVal = typeIndex.Keys.ToList();
            }

            return retVal;
        }

        private bool HasThreadFilter()
        {
            var compareThreads = GetAllThreads();
            // A filter counts only when the selected threads differ from the full set that has
            // been indexed. Selecting every known thread behaves the same as selecting none.
            return FilteredThreads.Count > 0 && compareThreads.Except(FilteredThreads).Union(FilteredThreads.Except(compareThreads)).Count() > 0;
        }

        private bool HasTypeFilter()
        {
            var compareTypes = GetAllTypes();
            // This uses the same rule as threads: selecting every known type is the same as having
            // no type filter.
            return FilteredTypes.Count > 0 && compareTypes.Except(FilteredTypes).Union(FilteredTypes.Except(compareTypes)).Count() > 0;
        }

        private List<Int32> FilterByThread()
        {
            // A SortedSet drops duplicates and keeps record numbers in ascending order, which the
            // index mapping relies on.
            SortedSet<Int32> retVal = new SortedSet<Int32>();
            lock (indexLock)
            {
                foreach (string thread in FilteredThreads)
                {
                    // Every selected thread must already be a key in threadIndex, or the indexer
                    // throws.
                    retVal.UnionWith(threadIndex[thread]);
                }
            }

            return retVal.ToList();
        }
        private List<Int32> FilterByType()
        {
            SortedSet<Int32> retVal = new SortedSet<Int32>();
            lock (indexLock)
            {
                foreach (string type in FilteredTypes)
                {
                    retVal.UnionWith(typeIndex[type]);
                }
            }

            return retVal.ToList();
        }

        public void GetFilteredResults()
        {
            // With no active filter the list is cleared, so later calls fall back to the raw
            // record count.
            if (!HasThreadFilter() && !HasTypeFilter())
            {
                filteredResults.Clear();
            }
            else if (!HasThreadFilter())
            {
                filteredResults = FilterByType();
            }
            else if (!HasTypeFilter())
            {
                filteredResults = FilterByThread();
            }
            else
            {
                var threadResults = FilterByThread();
                var typeResults = FilterByType();
                // Intersect keeps the order of threadResults, which is already ascending.
                filteredResults = threadResults.Intersect(typeResults).ToList();
            }
        }

        public Color PopThreadColor()
        {
            Color retVal = Color.White;     // Default to White when no colors are left

            if (AvailableThreadColors.Count > 0)
            {
                retVal = AvailableThreadColors.Pop();
            }

            return retVal;
        }

        public Color GetThreadColor(Sage.Diagnostics.Log.Entry entry)
        {
            if (ThreadColors.Count == 0)
            {
                var threads = GetAllThreads();
            }

            Color retval;
            lock (indexLock)
            {
                if (!ThreadColors.TryGetValue(entry.ThreadDisplayName, out retval))
                {
                    retval = Color.White;
                }
            }

            return retval;
        }

        private void LoadThreadColorArray()
        {
            Type colorType = typeof(System.Drawing.Color);

            // Only the colours declared on Color itself are read. Those whose names start with
            // Light, Pale or Co are pushed, so the last match found is the first one handed out.
            PropertyInfo[] propToGet = colorType.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
            foreach (PropertyInfo propertyInfo in propToGet)
            {
                if (propertyInfo.GetValue(colorType, null) is Color)
                {
                    Color tryColor = (Color)propertyInfo.GetValue(colorType, null);
                    if (tryColor.Name.StartsWith("Light") ||
                        tryColor.Name.StartsWith("Pale") ||
                        tryColor.Name.StartsWith("Co"))
                    {
                        AvailableThreadColors.Push(tryColor);
                    }
                }
            }
        }

        public void Dispose()
        {
            // Each loop is cancelled first and then signalled, so a thread blocked on its event
            // wakes up and sees the cancellation. Waiting on the task means it has stopped before
            // Dispose returns. Auto update is stopped before index building.
            AutoUpdateCancellationTokenSource.Cancel();
            autoUpdateEnabled.Set();
            AutoUpdateThread.Wait();

            BuildIndexCancellationTokenSource.Cancel();
            buildIndexEnabled.Set();
            BuildIndexThread.Wait();
        }
    }
}
