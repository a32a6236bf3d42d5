namespace Sage.ELNETIA.PropertyManagement.Public
{
    /// <summary>
    /// Property Manager Service constants
    /// </summary>
    public sealed class PMServiceConstants
    {
        /// <summary>
        /// Service Name
        /// </summary>
        public const string PMServiceName = "PM_Entity_Commands";

        /// <summary>
        /// The PM create entity Command keyword
        /// </summary>
        public const string CreatePMS = "CreatePMS";

        /// <summary>
        /// The PM data table
        /// </summary>
        public const string DataSetName = "PMData";

        /// <summary>
        /// The private constructor prevents instances, since the class only holds constants.
        /// </summary>
        private PMServiceConstants()
        {
        }
    }
}
