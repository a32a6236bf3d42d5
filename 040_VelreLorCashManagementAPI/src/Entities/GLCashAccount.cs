namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Contains information about the Cash Management GL Cash Account.
    /// </summary>
    public class GLCashAccount
    {
        /// <summary>
        /// GL cash account ID.
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// True if the account is the base account.
        /// </summary>
        public bool IsBaseAccount { get; set; }
    }

}
