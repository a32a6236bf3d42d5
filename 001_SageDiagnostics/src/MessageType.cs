namespace Sage.Diagnostics
{
  /// <summary>
  /// The kind of an EventLogger message. Informational is another name for Information.
  /// </summary>
  public enum MessageType
  {
    Information,
    Informational = Information,
    StatusOnly,
    Debug,
    Warning,
    Alert,
    Error,
    Exception
  }
}
