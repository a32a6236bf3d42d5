namespace Sage.Diagnostics
{
  /// <summary>
  /// Writes warnings (the LogWarning flag). The line goes to System.Diagnostics.Trace, and to the log as a "Warning" entry.
  /// </summary>
  public static class WarningTrace
  {
    /// <param name="source">The object that writes, named in front of the line; may be null.</param>
    /// <param name="format">The text, or a format for args.</param>
    public static void WriteLine(object source, string format, params object[] args)
    {
      Log.WriteTraceLine(source, Log.Settings.WarningEnabled, "Warning", format, args);
    }
  }
}
