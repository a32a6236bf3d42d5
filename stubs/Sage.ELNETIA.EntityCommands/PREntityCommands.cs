// Stand-in for the Payroll entity service (PR_Entity_Commands), whose application is not available here: the time
// that employees worked in each state, entered at beginning balances (table PRM_MASTER__EMPLOYEE_STATE of the
// company's Master.PRM: EMPLOYEE, STATE, HOURS), and the payroll's current month (PRM_MASTER__PR_CONTROLS, CCURMTH).
using System.Data;
using Sage.AOF;
using Sage.ELNETIA.Payroll.Public;

namespace Sage.ELNETIA.EntityCommands
{
	public class PREntityCommands
	{
		public const string EmployeeStates = "PRM_MASTER__EMPLOYEE_STATE";
		public const string Controls = "PRM_MASTER__PR_CONTROLS";

		/// <summary>PRData, table PREmployeeStates: the employees' states and their time worked, held for this connection until unlocked.</summary>
		public void PRGetEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet workingSet)
		{
			DataTable states = CompanyTables.Read(workingSet, PRServiceConstants.DataSetName, PRServiceConstants.PREmployeeStates_TableName,
				"SELECT EMPLOYEE, STATE, HOURS FROM " + EmployeeStates + " ORDER BY EMPLOYEE, STATE",
				"EMPLOYEE", typeof(string), "STATE", typeof(string), "HOURS", typeof(decimal));
			foreach (DataRow row in states.Rows)
			{
				RecordLocks.Lock(workingSet, EmployeeStates, row["EMPLOYEE"] + "|" + row["STATE"]);
			}
		}

		/// <summary>Saves the time worked of the changed rows of the PRData handed in (table PREmployeeStates).</summary>
		public void PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet workingSet)
		{
			DataTable states = CompanyTables.Given(workingSet, PRServiceConstants.DataSetName, PRServiceConstants.PREmployeeStates_TableName);
			foreach (DataRow row in states.Rows)
			{
				if (row.RowState != DataRowState.Modified)
					continue;
				WorkingSet parameters = new WorkingSet();
				parameters.SetValue("@EMPLOYEE", row["EMPLOYEE"]);
				parameters.SetValue("@STATE", row["STATE"]);
				parameters.SetValue("@HOURS", row["HOURS"]);
				CompanyTables.Accessor(workingSet).ExecuteNonQueryCommand(null, "UPDATE " + EmployeeStates + " SET HOURS = @HOURS WHERE EMPLOYEE = @EMPLOYEE AND STATE = @STATE", parameters);
			}
			states.AcceptChanges();
		}

		/// <summary>Releases the employees' states that this connection holds.</summary>
		public void PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet workingSet)
		{
			RecordLocks.Release(workingSet, EmployeeStates);
		}

		/// <summary>PRData, table PRAccountingPeriods: the payroll's current month (CCURMTH).</summary>
		public void GetPRAccountingPeriods_FromPRM(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, PRServiceConstants.DataSetName, PRServiceConstants.PRAccountingPeriods_TableName, "SELECT CCURMTH FROM " + Controls);
		}
	}
}
