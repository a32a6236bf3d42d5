namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    public delegate void BalloonWindowClosedEventHandler();
}
