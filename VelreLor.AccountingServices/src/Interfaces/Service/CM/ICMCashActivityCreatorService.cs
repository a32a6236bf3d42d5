using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Models;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>Makes the CM transactions of a batch of cash activity.</summary>
	public interface ICMCashActivityCreatorService
	{
		string LastSuccessfulBatch { get; }

		CMTransactionProcessStatus ProcessCMActivity(CMCashActivityModel activityModel, bool process = true);
	}
}
