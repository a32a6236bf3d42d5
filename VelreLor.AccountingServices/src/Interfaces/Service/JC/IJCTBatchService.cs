namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	/// <summary>Makes the batches of a Job Cost transaction file.</summary>
	public interface IJCTBatchService
	{
		/// <summary>The batch made last; null before any.</summary>
		string LastBatch { get; }

		/// <summary>Takes the next batch number of Job Cost and records the batch in the transaction file.</summary>
		string CreateBatch(string source);
	}
}
