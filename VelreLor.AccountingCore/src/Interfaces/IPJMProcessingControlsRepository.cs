namespace VelreLor.AccountingCore.Interfaces
{
	/// <summary>The processing controls of Project Management (Master.PJM); the batch service is handed them lazily and reads none yet.</summary>
	public interface IPJMProcessingControlsRepository
	{
	}
}
