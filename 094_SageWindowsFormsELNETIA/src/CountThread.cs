using System;
using System.Threading;


namespace Sage.Windows.Forms.ELNETIA
{
  /// <summary>
  /// Thread manager running the count and grid data retrieval of the review page.
  /// </summary>
  [CLSCompliant(false)]
  public class CountThread : Sage.Threading.ThreadManager
  {
    public CountThread(Object Object) : base (Object)
    {
    }

    #region Implementation
    /// <summary>
    /// Runs the review page's GetCountAndGridData on a foreground thread, so the process keeps
    /// running until that thread finishes.
    /// </summary>
    protected override void CreateThread(Object Object)
    {
      ReviewPageUIElement reviewPage = (ReviewPageUIElement)Object;
      _thread = new Thread(new ThreadStart(reviewPage.GetCountAndGridData));
      _thread.Name = "Count";
      _thread.IsBackground = false;
    }
    #endregion
  }
}
