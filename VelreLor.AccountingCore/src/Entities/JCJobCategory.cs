namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A category set up on a job's cost code in Master.JCM.</summary>
	public class JCJobCategory
	{
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
		public string Category { get; set; }
		public string Description { get; set; }
		public bool BoughtOut { get; set; }
	}
}
