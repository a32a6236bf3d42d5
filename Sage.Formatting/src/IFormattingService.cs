namespace Sage.Formatting
{
    /// <summary>
    /// Replaces the description codes in journal headings and cell text with the descriptions
    /// of the current company.
    /// </summary>
    public interface IFormattingService
    {
        /// <summary>
        /// Returns the text with every description code it knows replaced.
        /// </summary>
        string ReplaceDescriptions(string text);
    }
}
