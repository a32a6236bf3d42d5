namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Contains information about the Cash Management Bank.
    /// </summary>
    public class CMBank
    {
        /// <summary>
        /// Bank account ID.
        /// </summary>
        public string BankId { get; set; }

        /// <summary>
        /// Bank account description.
        /// </summary>
        public string Description { get; set; }
    }

}
