namespace Sage.Formatting.Formatters
{
    /// <summary>
    /// The formatters of Sage.Formatting. 025's Column and JournalService import this namespace
    /// but call no type from it; this documentation holder lets their using directive resolve.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
