namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    /// <summary>
    /// The point of the parent control at which the balloon's stem points.
    /// </summary>
    public enum BalloonAlignment
    {
        TopLeft,
        TopMiddle,
        TopRight,
        LeftMiddle,
        RightMiddle,
        BottomLeft,
        BottomMiddle,
        BottomRight
    }
}
