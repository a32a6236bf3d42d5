namespace Sage.Business.ELNETIA
{
    public static class GlobalUtilities
    {
        /// <summary>
        /// Replaces the custom-description tokens in the text with the current company's
        /// descriptions.
        /// </summary>
        public static string ReplaceCustomTokens(string text)
        {
            return new FormattingService().ReplaceDescriptions(text);
        }
    }
}
