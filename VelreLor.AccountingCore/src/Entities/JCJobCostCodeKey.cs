/*
 * Keys a job's cost code, by extra; its properties carry no checks.
 */
namespace VelreLor.AccountingCore.Entities
{
	public class JCJobCostCodeKey
	{
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
	}
}
