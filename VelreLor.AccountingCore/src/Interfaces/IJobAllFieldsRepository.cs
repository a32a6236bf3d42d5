namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The jobs of Master.JCM.</summary>
	public interface IJobAllFieldsRepository
	{
		bool Exists(string job);

		/// <summary>The job's AR customer; null when the job doesn't exist.</summary>
		string GetCustomer(string job);
	}
}
