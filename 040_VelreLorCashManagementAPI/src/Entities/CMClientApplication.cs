namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Client Applications that reference CM COM
    /// </summary>
    public enum CMClientApplication
    {
        /// <summary>
        /// Receivables Management
        /// </summary>
        RM,
    };
}
