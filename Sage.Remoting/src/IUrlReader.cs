namespace Sage.Remoting
{
    /// <summary>
    /// Gives the full URL at which a well-known object URI is reached.
    /// </summary>
    public interface IUrlReader
    {
        string GetUrl(string uri);
    }
}
