using System;

namespace Sage.Diagnostics
{
  /// <summary>
  /// Handles every exception by reporting it: to the error trace and, as an error, to the event
  /// log. A derived handler narrows CanHandleException and words the report in
  /// TranslateExceptionToErrorInfo.
  /// </summary>
  [Serializable]
  public class ReportErrorExceptionHandler : ExceptionHandler
  {
    protected override bool CanHandleException(Exception ex, ref Action action, ref CustomHandler customHandler)
    {
      action        = Action.Custom;
      customHandler = ReportException;
      return true;
    }

    /// <summary>
    /// The summary starts as the exception's message and the details as the whole exception.
    /// </summary>
    protected virtual void TranslateExceptionToErrorInfo(Exception e, ref ExceptionErrorInfo errorInfo)
    {
    }

    protected void ReportException(Exception e)
    {
      var errorInfo = new ExceptionErrorInfo { ErrorSummary = e.Message, ErrorDetails = e.ToString() };
      TranslateExceptionToErrorInfo(e, ref errorInfo);
      var message = errorInfo.ErrorSummary + Environment.NewLine + Environment.NewLine + errorInfo.ErrorDetails;
      ErrorTrace.WriteLine(this, message);
      EventLogger.WriteMessage(e.Source ?? GetType().Name, message, MessageType.Error);
    }
  }
}
