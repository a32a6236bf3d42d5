using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   Event data that is one string, such as the new name of the server-mode host.
  /// </summary>
  [Serializable]
  public class StringEventArgs : EventArgs
  {
    public StringEventArgs(string value)
    {
      Value = value;
    }

    public string Value { get; private set; }
  }
}
