namespace Sage.Formatting
{
    /// <summary>
    /// Replaces the custom tokens in a display string (titles, link texts, entity descriptions)
    /// with the text of the current installation.
    /// </summary>
    public interface IStringFormatter
    {
        /// <summary>
        /// Returns the text with every token it knows replaced.
        /// </summary>
        string ReplaceTokens(string text);
    }
}
