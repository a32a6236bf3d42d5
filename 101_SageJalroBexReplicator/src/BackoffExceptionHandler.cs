using Sage.Diagnostics;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Sage.JalroBex.Replicator
{
    /// <summary>
    /// Tracks a sequence of consecutive exceptions and escalates their logging over time
    /// </summary>
    internal class BackoffExceptionHandler
    {
        public string Name { get; set; }
        private int retryCount = 0; // number of consecutive retry attempts
        private Stopwatch stopwatch; // duration spent in the current retry state

        private int lastRetryActionIndex = -1; // previously performed retry action
        private string lastExceptionMessage = string.Empty;
        // time spans above which a retry state is lost and reclassified
        private readonly List<int> retryTimeSpanBounds = new List<int>() { int.MinValue, 10 * 1000, 30 * 1000, 60 * 1000, 3 * 60 * 1000, 5 * 60 * 1000, 10 * 60 * 1000, int.MaxValue };

        /// <summary>
        /// Constructor
        /// </summary>
        public BackoffExceptionHandler(string name)
        {
            this.Name = name;
            this.ResetRetryState();
        }

        /// <summary>
        /// Resets the retry state whenever a successful transaction occurs
        /// </summary>
        public void ResetRetryState()
        {
            // Only a sequence that actually failed is reported as resolved.
            if (this.retryCount > 0)
            {
                Log.Information($"Resolved {this.Name} exception: {this.lastExceptionMessage}");
            }
            this.retryCount = 0;
            this.lastRetryActionIndex = -1;
            this.lastExceptionMessage = string.Empty;
            // we only capture time between exceptions 
            this.stopwatch = null;
        }

        /// <summary>
        /// Here's where the escalating logging of a continuing exception condition is maintained.
        /// The very first exception is simply logged as information.
        /// After 10s and again after 30s an information entry is written.
        /// After 1 minute and after 3 minutes the message is a warning.
        /// After 5 minutes, 10 minutes and beyond the message is an error and the exception is logged.
        /// Each call sleeps for the configured retry delay, or half a second by default.
        /// </summary>
        public void HandleException(Exception exception)
        {
            try
            {
                // First exception of the sequence sets the stopwatch
                if (this.retryCount == 0)
                {
                    // The stopwatch is null after a reset and is only created on the first failure
                    // of a sequence.
                    this.stopwatch = Stopwatch.StartNew();
                }
                ++this.retryCount;


                // The int.MinValue lower bound guarantees Last always finds a match, so the index
                // is the band the elapsed time falls in. For example, 0 ms gives band 0, 15000 ms
                // gives band 1, and 400000 ms gives band 5.
                int retryActionIndex = this.retryTimeSpanBounds.IndexOf(this.retryTimeSpanBounds.Last(x => x < this.stopwatch.ElapsedMilliseconds));
                if (retryActionIndex > this.lastRetryActionIndex)
                {
                    this.lastExceptionMessage = exception.Message;
                    // The division is integer division before Round, so seconds are truncated. For
                    // example, 10999 ms reports 10.
                    int retrySecondsElapsed = (int)Math.Round((double)(this.stopwatch.ElapsedMilliseconds / 1000), 0);
                    switch (retryActionIndex)
                    {
                        // No computed index falls outside 0 to 7, so default only shares the band
                        // 0 handling.
                        default:
                        case 0:
                            Log.Information($"{this.Name} exception: {exception}");
                            break;
                        case 1:
                        case 2:
                            // after a 10 second delay the continuing issue is logged with its elapsed time
                            Log.Information($"{this.Name} exception continues for {retrySecondsElapsed} seconds: {exception}"); break;
                        case 3:
                        case 4:
                            Log.Warning($"{this.Name} exception continues for {retrySecondsElapsed} seconds: {exception}");
                            break;
                        case 5:
                        case 6:
                        case 7:
                            Log.Error($"{this.Name} exception continues for {retrySecondsElapsed} seconds: {exception}");
                            Log.Exception(exception);
                            break;
                    }
                    // This advances by one band per logged call rather than jumping to
                    // retryActionIndex. A long gap between failures is therefore logged one band
                    // at a time over the following calls.
                    this.lastRetryActionIndex++;
                }

                // The setting is read on every call. A missing or non-integer value falls back to
                // 500 ms.
                if (int.TryParse(ConfigurationManager.AppSettings["backoffExceptionRetryDelay"], out int retryDelay))
                    Thread.Sleep(retryDelay);
                else
                    Thread.Sleep(500);
            }
            catch (Exception ex)
            {
                // Failures in logging or sleeping are swallowed so the caller's retry loop keeps
                // running.
                Log.Exception(ex);
            }
        }
    }
}
