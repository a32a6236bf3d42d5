namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    /// <summary>
    /// Whether the balloon is stowed or out of the way.
    /// </summary>
    public enum BalloonPosition
    {
        Stowed,
        OutOfTheWay
    }
}
