/*
 * Brackets a using block with entry and exit trace records written through Log.Write under a trace
 * type label. Any exception from the logging is swallowed so it never reaches the caller.
 */
using System;
using System.Threading;

namespace Sage.Diagnostics
{
  // ReSharper disable once UnusedMember.Global
  public class ScopeLogger : IDisposable
  {
    // ReSharper disable once InconsistentNaming
    [ThreadStatic]
    public static long Indent;

    private readonly string _scope;
    private readonly bool   _traceCreated;
    private readonly string _type = "Trace";

    public ScopeLogger(string type = "Trace")
    {
      try
      {
        if (Log.Settings.TraceEnabled)
        {
          // Any label other than Trace gets a prefix, so "SQL" becomes "Trace - SQL".
          _type = type;
          if (_type != "Trace")
          {
            _type = "Trace - " + _type;
          }

          _scope = Environment.StackTrace.Split('\n')[3].Trim().Trim('\n').Substring(3);
          Log.Write("→" + _scope, _type);
          Interlocked.Increment(ref Indent);
          // This flag is set last, so Dispose writes the exit record only if the entry record was
          // written.
          _traceCreated = true;
        }
      }
      catch
      {
        // ignored
      }
    }

    public void Dispose()
    {
      try
      {
        if (Log.Settings.TraceEnabled && _traceCreated)
        {
          Interlocked.Decrement(ref Indent);
          Log.Write("←" + _scope, _type);
        }
      }
      catch
      {
        // ignored
      }
    }
  }
}
