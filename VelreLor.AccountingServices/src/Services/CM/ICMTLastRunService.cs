namespace VelreLor.AccountingServices.Services.CM
{
	/// <summary>The runs of a CM transaction file, taken one after another.</summary>
	public interface ICMTLastRunService
	{
		uint GetAndIncrementLastRun();

		uint GetAndIncrementLastCashDetailRun();
	}
}
