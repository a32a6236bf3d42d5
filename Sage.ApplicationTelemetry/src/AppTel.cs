using System;
using Sage.Diagnostics;

namespace Sage.ApplicationTelemetry
{
    /// <summary>
    /// The application's telemetry: failures and timings of its operations, written to the log.
    /// </summary>
    public static class AppTel
    {
        public static void Exception(Exception exception)
        {
            Log.Exception(exception);
        }

        public static void RecordPerformance(string operation, double milliseconds)
        {
            Log.Information("Performance: {0} took {1:N0} ms", operation, milliseconds);
        }
    }
}
