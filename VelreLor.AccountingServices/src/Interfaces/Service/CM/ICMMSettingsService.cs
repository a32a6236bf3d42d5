/*
 * Reads the Cash Management settings as a single CMMSettings record.
 */
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	public interface ICMMSettingsService
	{
		CMMSettings GetSettings();
	}
}
