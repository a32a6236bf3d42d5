namespace Sage.Formatting
{
    /// <summary>
    /// Runs display strings through an optional IStringFormatter.
    /// </summary>
    public static class StringFormatHelper
    {
        /// <summary>
        /// Returns the text with its custom tokens replaced by the formatter. Without a formatter,
        /// or without text, the text is returned as it is.
        /// </summary>
        public static string ReplaceCustomTokens(string text, IStringFormatter formatter)
        {
            if (formatter == null || string.IsNullOrEmpty(text))
            {
                return text;
            }

            return formatter.ReplaceTokens(text);
        }
    }
}
