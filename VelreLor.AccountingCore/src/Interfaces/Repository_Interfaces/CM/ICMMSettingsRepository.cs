using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM
{
	/// <summary>The Cash Management settings of master.CMM.</summary>
	public interface ICMMSettingsRepository
	{
		CMMSettings Get();
	}
}
