using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Models;

namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	/// <summary>Writes a change-management document into Job Cost, and posts it when it asks.</summary>
	public interface IChgMgmtService
	{
		JCPostStatus ProcessChangeManagement(ChangeManagement changeManagement, IJCPostingServiceFactory postingServiceFactory);
	}
}
