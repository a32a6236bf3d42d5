using System.Collections.Generic;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;

namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	/// <summary>
	/// Checks and adds the cost codes and categories of jobs. The messages of the last call are in
	/// ErrorMessages, WarningMessages and InformationMessages.
	/// </summary>
	public interface IJCCostCodeService
	{
		IList<string> ErrorMessages { get; }

		IList<string> WarningMessages { get; }

		IList<string> InformationMessages { get; }

		void CreateCostCode(ref string job, ref string extra, string costCode, ITaskSecurityService taskSecurity);

		void CreateCostCodeAndCategory(ref string job, ref string extra, ref string costCode, string category, ITaskSecurityService taskSecurity);

		bool GetValidCostCode(ref string job, ref string extra, string costCode, ref IList<string> created, bool addMissing);

		bool GetValidCategory(ref string job, ref string extra, ref string costCode, string category, ref IList<string> created, bool addMissing);
	}
}
