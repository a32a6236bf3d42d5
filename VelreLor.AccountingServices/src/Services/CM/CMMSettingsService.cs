/*
 * Reads the settings from the repository on each call; this service keeps no copy of them.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;
using VelreLor.AccountingServices.Interfaces.Service.CM;

namespace VelreLor.AccountingServices.Services.CM
{
	public class CMMSettingsService : ICMMSettingsService
	{
		private readonly ICMMSettingsRepository _settings;

		public CMMSettingsService(ICMMSettingsRepository settings)
		{
			_settings = settings;
		}

		public CMMSettings GetSettings()
		{
			return _settings.Get();
		}
	}
}
