namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A batch of a CM transaction file.</summary>
	public class CMTBatch
	{
		public enum Source
		{
			CashManagement = 1
		}

		public string Batch { get; set; }
		public string ApplicationofOrigin { get; set; }
		public string SourceDescription { get; set; }
		public string BatchDescription { get; set; }
	}
}
