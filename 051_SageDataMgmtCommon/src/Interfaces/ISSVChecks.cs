using Sage.Environment.Verification.ObjectModel;

namespace Sage.DataMgmtCommon.Interfaces
{
	/// <summary>
	/// The SQL Server verifier (SSV) checks of a server plugin, run for the system checks of 052: each
	/// reports its result for <paramref name="systemCheck"/> and reads the host's arguments from
	/// <paramref name="arguments"/>.
	/// </summary>
	public interface ISSVChecks
	{
		ISystemCheckResult PerformPreReqChecks(ISystemCheck systemCheck, SystemCheck arguments);

		ISystemCheckResult PerformRuntimeChecks(ISystemCheck systemCheck, SystemCheck arguments);
	}
}
