/*
 * Keys a job's cost code category; its properties carry no checks.
 */
namespace VelreLor.AccountingCore.Entities
{
	public class JCJobCategoryKey
	{
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
		public string Category { get; set; }
	}
}
