using System;

namespace Sage.Diagnostics
{
  /// <summary>
  /// A handler decides in CanHandleException whether it takes an exception and what to do with it;
  /// HandleException runs that decision and tells the caller whether the exception was handled.
  /// </summary>
  [Serializable]
  public abstract class ExceptionHandler
  {
    public enum Action
    {
      None,
      Custom
    }

    public delegate void CustomHandler(Exception e);

    public bool HandleException(Exception e)
    {
      var           action        = Action.None;
      CustomHandler customHandler = null;
      if (!CanHandleException(e, ref action, ref customHandler))
      {
        return false;
      }

      if (action == Action.Custom && customHandler != null)
      {
        customHandler(e);
      }

      return true;
    }

    protected abstract bool CanHandleException(Exception ex, ref Action action, ref CustomHandler customHandler);
  }
}
