namespace Sage.Diagnostics
{
  /// <summary>
  /// Writes detail that is only wanted while tracing (the LogTrace flag). The line goes to System.Diagnostics.Trace, and to the log as a "Trace" entry.
  /// </summary>
  public static class VerboseTrace
  {
    /// <param name="source">The object that writes, named in front of the line; may be null.</param>
    /// <param name="format">The text, or a format for args.</param>
    public static void WriteLine(object source, string format, params object[] args)
    {
      Log.WriteTraceLine(source, Log.Settings.TraceEnabled, "Trace", format, args);
    }
  }
}
