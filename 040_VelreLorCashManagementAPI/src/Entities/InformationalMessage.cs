namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Container for holding informational messages
    /// </summary>
    public class InformationalMessage
    {
        /// <summary>
        /// Line number of the cash detail record that generated the information
        /// </summary>
        public short LineNumber { get; set; }

        /// <summary>
        /// Information message text
        /// </summary>
        public string MessageText { get; set; }
    }
}
