using VelreLor.AccountingCore.Entities;

namespace VelreLor.Accounting
{
	/// <summary>The Job Cost master file's controls (Master.JCM).</summary>
	public interface IJCMasterRepository
	{
		JobCostControls GetJobCostControls();

		/// <summary>Takes the next Job Cost batch number and returns it.</summary>
		string IncrementAndReturnLastBatch();
	}
}
