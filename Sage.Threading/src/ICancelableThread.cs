namespace Sage.Threading
{
    /// <summary>
    /// A worker thread that can be asked to stop. The work it runs polls
    /// <see cref="HasThreadBeenAskedToCancel"/> between steps and returns when it is true.
    /// </summary>
    public interface ICancelableThread
    {
        bool HasThreadBeenAskedToCancel();
    }
}
