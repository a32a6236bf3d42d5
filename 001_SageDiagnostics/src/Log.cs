/*
 * Appends records to one log file per process in UTF-16. The static constructor writes a single
 * header record, and each accepted call then adds one record. Every public write goes into
 * RawWrite(string, Type), which applies the enable flags, and then into RawWrite(string, string),
 * which escapes the text, builds the record in a per-thread buffer and writes it under a shared
 * lock. The file is opened only if at least one flag is set when the type initialises; otherwise,
 * and after Close, records are built and then dropped. StackTraceOrg brackets a scope with entry
 * and exit trace lines and drives the trace indentation.
 */
using JetBrains.Annotations;
using Sage.GlobalSettings;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace Sage.Diagnostics
{
  // ReSharper disable once InconsistentNaming
  public static class LogOrg
  {
    public enum Type
    {
      Trace,
      Information,
      Warning,
      Error,
      Exception
    }

    public static class Settings
    {
      /// <summary>
      /// The name combines the process id and the current UTC file time, inside the directory
      /// returned by Application.GetPath().
      /// </summary>
      [NotNull]
      public static string FileName = Path.Combine(Application.GetPath(), $"{System.Diagnostics.Process.GetCurrentProcess().Id} - {DateTime.UtcNow.ToFileTimeUtc()}.slg");
    }

    #region Members

    /// <summary>
    /// Both separators are plain characters, so any free text must pass through
    /// EscapeControlCharacters before it enters a record.
    /// </summary>
    private const           string          FieldSeparator     = "\x1F"; // Unit Separator
    private const           string          RecordSeparator    = "\x1E"; // Record Separator
    private static StreamWriter   _sw;
    /// <summary>
    /// A per-thread builder lets each record be assembled outside the lock; each thread allocates
    /// its own builder on its first write.
    /// </summary>
    [ThreadStatic] private static StringBuilder  _sb            = null;
    private static readonly string          _logFileName;
    private static readonly object          _locker            = new object();

    /// <summary>
    /// LogAll lets every type through regardless of the per-type flags below; setting any flag
    /// later does not open a file that was never opened.
    /// </summary>
    public static bool LogEnabled     = Application.IsSet("LogAll");
    public static bool TraceEnabled   = Application.IsSet("LogTrace");
    public static bool InfoEnabled    = Application.IsSet("LogInfo");
    public static bool WarningEnabled = Application.IsSet("LogWarning");
    public static bool ErrorEnabled   = Application.IsSet("LogError");
    public static bool ExceptionEnabled = Application.IsSet("LogException");

    /// <summary>
    /// This sequence number is shared across threads and incremented atomically, so each record
    /// gets a distinct value.
    /// </summary>
    static long id = 0;

    #endregion

    #region Construction

    static LogOrg()
    {
      _logFileName = Settings.FileName;
      // With no flag set, _sw stays null and RawWrite discards every record.
      if (LogEnabled || ErrorEnabled || InfoEnabled || WarningEnabled || ExceptionEnabled || TraceEnabled)
      {
        // Just open it once.
        if (!File.Exists(_logFileName) || _sw == null)
        {
          // When the domain name is empty, the machine name is used as the domain part instead.
          var user = $"{Environment.UserDomainName}\\{Environment.UserName}";
          if (string.IsNullOrEmpty(Environment.UserDomainName))
          {
            user = $"{Environment.MachineName}\\{Environment.UserName}";
          }

          // Passing false overwrites any existing file of that name rather than appending to it.
          _sw = new StreamWriter(_logFileName, false, Encoding.Unicode);
          // The header record has ten fields with the same framing as data records; the UTC offset
          // is written in minutes.
          _sw.WriteLine("{0}\x1F{1}\x1F{2}\x1F{3}\x1F{4}\x1F{5}\x1F{6}\x1F{7}\x1F{8}\x1F{9}\x1E",
                        System.Windows.Forms.Application.ProductName,
                        Environment.GetCommandLineArgs()[0],
                        System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion,
                        user,
                        Environment.MachineName,
                        Environment.OSVersion.ToString(),
                        TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes,
                        TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now),
                        TimeZone.CurrentTimeZone.DaylightName,
                        TimeZone.CurrentTimeZone.StandardName);
          _sw.Flush();
        }
      }
    }

    #endregion

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void SetCurrentThreadName(string threadName)
    {
      // Only an unnamed thread gets a name; a thread that already has one keeps it.
      if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
      {
        Thread.CurrentThread.Name = threadName;
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Trace(string data)
    {
      if (TraceEnabled)
      {
        // ReSharper disable once InconsistentNaming
        var indent = Interlocked.Read(ref StackTraceOrg.Indent);
        // Each indent level adds four spaces, so Indent 2 gives eight leading spaces. Indent is
        // per thread, so nesting on one thread does not shift another thread's lines.
        RawWrite($"{new string(' ', (int)indent * 4)}{data}", Type.Trace);
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Trace(string format, params object[] parameters)
    {
      if (TraceEnabled)
      {
        Trace(string.Format(format, parameters));
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Exception(Exception x)
    {
      Write(x);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Information(string data)
    {
      // No flag is checked here; RawWrite(string, Type) decides whether InfoEnabled or LogEnabled
      // lets the record through.
      RawWrite(data, Type.Information);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Information(string format, params object[] parameters)
    {
      RawWrite(string.Format(format, parameters), Type.Information);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Write(string data, Type type = Type.Information)
    {
      RawWrite(data, type);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Write(string data, string type)
    {
      // The caller's type label is free text, so it is escaped like data. This overload goes
      // straight to the string RawWrite, so no enable flag is checked.
      type = EscapeControlCharacters(type);
      RawWrite(data, type);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Write(string format, params object[] objects)
    {
      RawWrite(string.Format(format, objects), Type.Information);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Write(Exception x)
    {
      // ToString puts the exception's type, message and stack trace into the data field.
      RawWrite(x.ToString(), Type.Exception);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Close()
    {
      // Close shares the write lock, so the stream cannot close partway through a record; any
      // write after this is dropped.
      lock (_locker)
      {
        if (_sw != null)
        {
          _sw.Flush();
          _sw.Close();
          _sw.Dispose();
          _sw = null;
        }
      }
    }

    #region Helpers

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void RawWrite(string data, Type type)
    {
      // LogAll skips all per-type checks.
      if (LogEnabled)
      {
        RawWrite(data, type.ToString());
        return;
      }

      // There is no default case, so a Type value outside the five named ones is dropped unless
      // LogAll is set.
      switch (type)
      {
        case Type.Trace:
          if (TraceEnabled)
          {
            RawWrite(data, type.ToString());
          }

          break;

        case Type.Error:
          if (ErrorEnabled)
          {
            RawWrite(data, type.ToString());
          }

          break;

        case Type.Exception:
          if (ExceptionEnabled)
          {
            RawWrite(data, type.ToString());
          }

          break;

        case Type.Information:
          if (InfoEnabled)
          {
            RawWrite(data, type.ToString());
          }

          break;

        case Type.Warning:
          if (WarningEnabled)
          {
            RawWrite(data, type.ToString());
          }

          break;
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void RawWrite(string data, string type)
    {
      // Escaping runs before framing, so a separator inside the data cannot split its field or
      // record.
      data = EscapeControlCharacters(data);

      var time = DateTime.UtcNow.ToFileTimeUtc();
      var n    = Interlocked.Increment(ref id);
      var t    = Thread.CurrentThread;

      if (_sb == null)
      {
        _sb = new StringBuilder(8192);
      }
      else
      {
        _sb.Clear();
      }

      // Record layout is a hex sequence number, hex UTC file time, managed thread id, thread name
      // (empty if unnamed), type, data, then the record separator; for example, sequence 26 is
      // written as 1a.
      _sb.Append(Convert.ToString(n, 16));
      _sb.Append(FieldSeparator);
      _sb.Append(Convert.ToString(time, 16));
      _sb.Append(FieldSeparator);
      _sb.Append(t.ManagedThreadId.ToString());
      _sb.Append(FieldSeparator);
      _sb.Append(t.Name);
      _sb.Append(FieldSeparator);
      _sb.Append(type);
      _sb.Append(FieldSeparator);
      _sb.Append(data);
      _sb.Append(RecordSeparator);

      var tmpStr = _sb.ToString();
      // Only the stream access is locked. The time and sequence number are taken before the lock,
      // so records from different threads can land in the file out of sequence order.
      lock (_locker)
      {
        if (_sw == null)
        {
          return;
        }

        _sw.WriteLine(tmpStr);
        _sw.Flush();
      }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static string EscapeControlCharacters(string data)
    {
      // The escape character is doubled first, so the escapes added by the next three replacements
      // are not doubled as well.
      data = data.Replace("\x1B", "\x1B\x1B");
      data = data.Replace("\x01", "\x1B\x01");
      data = data.Replace("\x1F", "\x1B\x1F");
      data = data.Replace("\x1E", "\x1B\x1E");

      return data;
    }

    #endregion
  }

  // ReSharper disable once InconsistentNaming
  public class StackTraceOrg : IDisposable
  {
    [ThreadStatic]
    public static long Indent;

    private string scope;

    public StackTraceOrg()
    {
      if (LogOrg.TraceEnabled)
      {
        // The scope name comes from the fourth line of the stack trace text, trimmed, with its
        // leading "at " prefix cut off.
        scope = Environment.StackTrace.Split('\n')[3].Trim().Trim('\n').Substring(3);
        LogOrg.Trace($"→{scope}");
        // Indent rises after the entry line, so that line prints at the outer level; Dispose
        // lowers it before the exit line, so entry and exit lines align.
        Interlocked.Increment(ref Indent);
      }
    }

    public void Dispose()
    {
      if (LogOrg.TraceEnabled)
      {
        Interlocked.Decrement(ref Indent);
        LogOrg.Trace($"←{scope}");
      }
    }
  }
}
