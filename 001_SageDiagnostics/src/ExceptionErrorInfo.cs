namespace Sage.Diagnostics
{
  /// <summary>
  /// What ReportErrorExceptionHandler reports for an exception: a summary and its details.
  /// </summary>
  public struct ExceptionErrorInfo
  {
    public string ErrorSummary { get; set; }

    public string ErrorDetails { get; set; }
  }
}
