// Stand-in for the Job Cost entity service (JC_Entity_Commands), whose application is not available here: the job
// cost's current month (table JCM_MASTER__JC_COST_CONTROLS of the company's Master.JCM, CCURMTH), and whether the
// company has Project Management's data file (Master.PJM, by the company's file scan) and jobs in it
// (PJM_MASTER__JOB).
using System;
using System.Collections;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.ELNETIA.JobCost.Public;

namespace Sage.ELNETIA.EntityCommands
{
	public class JCEntityCommands
	{
		public const string Controls = "JCM_MASTER__JC_COST_CONTROLS";
		public const string PJJobs = "PJM_MASTER__JOB";

		/// <summary>JCData, table JCAccountingPeriods: the job cost's current month (CCURMTH).</summary>
		public void GetJCAccountingPeriods_FromJCM(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, JCServiceConstants.DataSetName, "JCAccountingPeriods", "SELECT CCURMTH FROM " + Controls);
		}

		/// <summary>PJExists: whether the company has Project Management's master file.</summary>
		public void PJExists(WorkingSet workingSet)
		{
			workingSet.SetValue(JCServiceConstants.PJExists_ReturnParam, PJFileExists(workingSet));
		}

		/// <summary>PJJobExists: whether the company has Project Management's master file with jobs in it.</summary>
		public void PJJobExists(WorkingSet workingSet)
		{
			workingSet.SetValue(JCServiceConstants.PJJobExists_ReturnParam,
				PJFileExists(workingSet) && Convert.ToInt32(CompanyTables.Scalar(workingSet, "SELECT COUNT(*) FROM " + PJJobs)) > 0);
		}

		/// <summary>Asks the data folder's configuration service of the same entity service.</summary>
		private static bool PJFileExists(WorkingSet workingSet)
		{
			Hashtable file = new Hashtable();
			file["@filename"] = "master";
			file["@extension"] = "pjm";
			Hashtable result = ((EntityService)workingSet.GetValue("EntityService")).ExecuteAndReturn("DataFolderConfigurationService:FileExists", file, new string[] { "FileExists" });
			return true.Equals(result["FileExists"]);
		}
	}
}
