namespace Sage.Instrumenting.Class
{
    /// <summary>
    /// Raised when a watched logical disk changes.
    /// </summary>
    public delegate void Win32_LogicalDiskChanged(object sender, LogicalDiskChangedEventArgs e);
}
