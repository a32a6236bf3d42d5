namespace Sage.Diagnostics
{
  /// <summary>
  /// Writes information (the LogInfo flag). The line goes to System.Diagnostics.Trace, and to the log as a "Information" entry.
  /// </summary>
  public static class InfoTrace
  {
    /// <param name="source">The object that writes, named in front of the line; may be null.</param>
    /// <param name="format">The text, or a format for args.</param>
    public static void WriteLine(object source, string format, params object[] args)
    {
      Log.WriteTraceLine(source, Log.Settings.InfoEnabled, "Information", format, args);
    }
  }
}
