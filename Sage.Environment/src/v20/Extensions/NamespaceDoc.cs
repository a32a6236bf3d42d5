namespace Sage.Environment.v20.Extensions
{
    /// <summary>
    /// 101's TableProcessor imports this namespace but calls nothing from it; C# needs a type for
    /// the namespace to exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
