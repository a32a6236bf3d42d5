namespace Sage.Windows.Forms.DataMgmt.Balloon
{
    /// <summary>
    /// The icon beside a balloon's title, as the tooltip's TTM_SETTITLE numbers it.
    /// </summary>
    public enum BalloonIcon
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3
    }
}
