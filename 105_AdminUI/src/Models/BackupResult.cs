/*
 * How a backup ended; None is the default before any result is recorded.
 */
namespace AdminUI.Models
{
    public enum BackupResult
    {
        None,
        Success,
        Failed,
        Canceled,
    }
}
