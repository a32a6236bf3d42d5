using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AccountingServices.Services.CM
{
	/// <summary>The runs of a CM transaction file, from its general record.</summary>
	public class CMTLastRunService : ICMTLastRunService
	{
		private readonly CMTGeneralRepository _general;

		public CMTLastRunService(CMTGeneralRepository general)
		{
			_general = general;
		}

		public uint GetAndIncrementLastRun()
		{
			return _general.GetAndIncrement("LAST_RUN");
		}

		public uint GetAndIncrementLastCashDetailRun()
		{
			return _general.GetAndIncrement("LAST_CASH_DETAIL_RUN");
		}
	}
}
