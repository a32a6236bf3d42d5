namespace VelreLor.JC_API
{
	/// <summary>
	/// JC Cost Code Creation JCCostCodeCreator class
	/// </summary>
	public class JCCostCodeCreationInfo
	{
        /// <summary>
        /// Cost Code (required)
        /// </summary>
        public string CostCode { get; set; }
        /// <summary>
        ///  Cost Code description (required)
        /// </summary>
        public string CostCodeDesc { get; set; }
        /// <summary>
        /// Job  (Optional: system default job used if  this value is empty)
        /// </summary>
        public string Job { get; set; }
        /// <summary>
        /// Category (Optional)
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// Category Description (Optional)
        /// </summary>      
        public string CategoryDesc { get; set; }
        /// <summary>
        /// Extra (Optional)
        /// </summary>
        public string Extra { get; set; }
	}
}
