namespace Sage.Remoting
{
    /// <summary>
    /// Fills the placeholder of a well-known object URI (such as "TMBS_APPLICATION{0}_THEME_MANAGER.REM"),
    /// so each host instance publishes its objects under names of its own.
    /// </summary>
    public interface IFormatter
    {
        string Format(string uri);
    }
}
