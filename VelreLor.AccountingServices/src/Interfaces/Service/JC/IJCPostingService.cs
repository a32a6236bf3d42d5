using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Models;

namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	/// <summary>Posts a batch of Job Cost transactions, with its journal.</summary>
	public interface IJCPostingService
	{
		JCPostStatus Post(ChangeManagement changeManagement, string batch);
	}
}
