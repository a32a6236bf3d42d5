namespace Sage.Threading.Tasks
{
    /// <summary>
    /// 101's replicator files import Sage.Threading.Tasks but call nothing from it; C# needs a
    /// type for the namespace to exist, and this one is internal so that it clashes with none of
    /// System.Threading.Tasks, which the same files import.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
