// Stand-in for the General Ledger entity service (GL_Entity_Commands), whose application is not available here: the
// fiscal controls of the company's Master.GLM (table GLM_MASTER__FISCAL_CONTROLS: FISCENT the fiscal entity,
// PDATE the current month, PCLSMTH the last closed month) and its companies (GLM_MASTER__COMPANY: PAPRFX the prefix,
// PAFISC its fiscal entity, PAPDATE its current month).
using Sage.AOF;

namespace Sage.ELNETIA.EntityCommands
{
	public class GLEntityCommands
	{
		public const string DataSetName = "GLData";
		public const string FiscalControls = "GLM_MASTER__FISCAL_CONTROLS";
		public const string Companies = "GLM_MASTER__COMPANY";

		/// <summary>GLData, table GLFiscalControls.</summary>
		public void GetFiscalControls(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, DataSetName, "GLFiscalControls", "SELECT FISCENT, PDATE FROM " + FiscalControls);
		}

		/// <summary>GLData, table GLCompanies, by prefix.</summary>
		public void GetGLCompanies_FromGLM(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, DataSetName, "GLCompanies", "SELECT PAPRFX, PAFISC, PAPDATE FROM " + Companies + " ORDER BY PAPRFX",
				"PAPRFX", typeof(string));
		}

		/// <summary>Closes the periods before the current month: the month before PDATE becomes the last closed one.</summary>
		public void CloseAllPriorPeriods(WorkingSet workingSet)
		{
			CompanyTables.Accessor(workingSet).ExecuteNonQueryCommand(null, "UPDATE " + FiscalControls + " SET PCLSMTH = PDATE - 1", null);
		}
	}
}
