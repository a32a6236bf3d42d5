namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The batches of a Job Cost transaction file.</summary>
	public interface IJCBatchRepository
	{
		void Add(string batch, string source, string operatorName);
	}
}
