namespace AdminUI.Logging.ValueTypes
{
    /// <summary>
    /// SqlServerService imports this namespace but uses nothing from it; C# needs a type for the
    /// namespace to exist.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
