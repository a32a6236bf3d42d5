namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A cost code set up on a job (and extra) in Master.JCM.</summary>
	public class JCJobCostCode
	{
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
		public string Description { get; set; }
		public bool BoughtOut { get; set; }
	}
}
