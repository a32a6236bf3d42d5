namespace AdminUI.Models
{
    /// <summary>The levels an event source logs at, least to most.</summary>
    public enum LoggingLevels
    {
        None,
        Error,
        Warning,
        Informational,
        Verbose,
    }
}
