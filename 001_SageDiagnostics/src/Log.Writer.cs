using JetBrains.Annotations;
using Sage.GlobalSettings;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Sage.Diagnostics
{
  /// <summary>
  /// The binary log (.slg) of this process. Each entry goes into one fixed-size block of the file
  /// (see Log.Reader.cs), so the log viewer can read any entry by its number. Each entry type is
  /// written only while its GlobalSettings flag for this executable is set (LogAll sets them all).
  /// The file is created with the first entry written.
  /// </summary>
  public partial class Log
  {
    public static class Settings
    {
      [NotNull]
      public static string FileName = Path.Combine(Application.GetPath(), $"{System.Diagnostics.Process.GetCurrentProcess().Id} - {DateTime.UtcNow.ToFileTimeUtc()}.slg");

      public static bool TraceEnabled       = IsSet("LogTrace");
      public static bool DiagnosticEnabled  = IsSet("LogDiagnostic");
      public static bool InfoEnabled        = IsSet("LogInfo");
      public static bool WarningEnabled     = IsSet("LogWarning");
      public static bool ErrorEnabled       = IsSet("LogError");
      public static bool ExceptionEnabled   = IsSet("LogException");

      private static bool IsSet(string name)
      {
        return Application.IsSet("LogAll") || Application.IsSet(name);
      }
    }

    private const           string FieldSeparator = "\x1F"; // Unit Separator
    private static readonly object _locker        = new object();
    private static          long   _id;
    private static          Log    _log;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SetCurrentThreadName(string threadName)
    {
      if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
      {
        Thread.CurrentThread.Name = threadName;
      }
    }

    public static void Trace(string data)
    {
      if (Settings.TraceEnabled)
      {
        RawWrite(Indented(data), "Trace");
      }
    }

    public static void Trace(string format, params object[] parameters)
    {
      if (Settings.TraceEnabled)
      {
        Trace(string.Format(format, parameters));
      }
    }

    public static void Diagnostic(string format, params object[] parameters)
    {
      if (Settings.DiagnosticEnabled)
      {
        RawWrite(string.Format(format, parameters), "Diagnostic");
      }
    }

    public static void Information(string data)
    {
      if (Settings.InfoEnabled)
      {
        RawWrite(data, "Information");
      }
    }

    public static void Information(string format, params object[] parameters)
    {
      if (Settings.InfoEnabled)
      {
        RawWrite(string.Format(format, parameters), "Information");
      }
    }

    public static void Warning(string data)
    {
      if (Settings.WarningEnabled)
      {
        RawWrite(data, "Warning");
      }
    }

    public static void Error(string data)
    {
      if (Settings.ErrorEnabled)
      {
        RawWrite(data, "Error");
      }
    }

    public static void Error(string format, params object[] parameters)
    {
      if (Settings.ErrorEnabled)
      {
        RawWrite(string.Format(format, parameters), "Error");
      }
    }

    public static void Exception(Exception x)
    {
      if (Settings.ExceptionEnabled)
      {
        RawWrite(x.ToString(), "Exception");
      }
    }

    public static void Exception(Exception x, string format, params object[] parameters)
    {
      if (Settings.ExceptionEnabled)
      {
        RawWrite(string.Format(format, parameters) + Environment.NewLine + x, "Exception");
      }
    }

    /// <summary>
    /// Writes an entry of any type; ScopeLogger checks Settings.TraceEnabled before it calls this.
    /// </summary>
    public static void Write(string data, string type)
    {
      RawWrite(Indented(data), type);
    }

    /// <summary>
    /// The Trace classes (VerboseTrace, InfoTrace, WarningTrace, ErrorTrace) write here: to
    /// System.Diagnostics.Trace, and to this log while the entry type is enabled.
    /// </summary>
    internal static void WriteTraceLine(object source, bool enabled, string type, string format, object[] args)
    {
      var message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
      if (source != null)
      {
        message = source.GetType().FullName + ": " + message;
      }

      System.Diagnostics.Trace.WriteLine(message, type);
      if (enabled)
      {
        RawWrite(message, type);
      }
    }

    private static string Indented(string data)
    {
      var indent = Interlocked.Read(ref ScopeLogger.Indent);
      return new string(' ', (int)indent * 4) + data;
    }

    private static void RawWrite(string data, string type)
    {
      var t = Thread.CurrentThread;
      lock (_locker)
      {
        if (_log == null)
        {
          _log = new Log(Settings.FileName, true);
        }

        // The id is taken under the lock so that entry n is always the n-th block of the file.
        var n = ++_id;
        _log.Append(string.Join(FieldSeparator,
                                Convert.ToString(n, 16),
                                Convert.ToString(DateTime.UtcNow.ToFileTimeUtc(), 16),
                                t.ManagedThreadId.ToString(CultureInfo.InvariantCulture),
                                t.Name,
                                type,
                                data));
      }
    }
  }
}
