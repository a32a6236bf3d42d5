namespace Sage.PersistentStorage.Interfaces
{
    /// <summary>
    /// A database server; the replicator takes one and works with it when it is a Sage.SQL.Server.
    /// </summary>
    public interface IServer
    {
    }
}
