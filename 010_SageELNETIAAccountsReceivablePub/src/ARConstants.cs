namespace Sage.ELNETIA.AccountsReceivable.Public {
    /// <summary>
    /// Integration Constants
    /// </summary>
    public sealed class ARConstants {
        /// <summary>
        /// Module abbreviation used to tag integration data as belonging to Accounts Receivable.
        /// </summary>
        public const string AR_APPL_ABBR = "AR";   //Accounts Receivable Application Abbreviation

        private ARConstants() { }
    }
}
