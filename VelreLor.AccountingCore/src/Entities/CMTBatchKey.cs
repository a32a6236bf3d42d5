/*
 * Keys a CM transaction batch; its properties carry no checks.
 */
namespace VelreLor.AccountingCore.Entities
{
	public class CMTBatchKey
	{
		public string ApplicationofOrigin { get; set; }
		public string Batch { get; set; }
		public CMTBatch.Source BatchSource { get; set; }
	}
}
