/*
 * When activated, reads a DataAccessor, a command name and an optional command group and
 * parameters from the agent's working set, then asks the accessor to delete table data with them.
 * The group is passed only when the working set holds one; otherwise the overload without it is
 * used, and parameters stay null when absent.
 */
namespace Sage.Business.ELNETIA
{
	using Sage.Data.AOF;
	using System;
	using Sage.AOF;

	[AgentInput("DataAccessor,CommandName", "Sage.Data.AOF.DataAccessor,System.String")]
	public class DeleteFromTableAgent : Agent
	{
		// Methods
		protected override void OnActivate()
		{
			var dataAccessor = (DataAccessor) ((Sage.AOF.WorkingSetV1)workingSet).GetValue("DataAccessor");
			string tableGroup = null;
			if (((Sage.AOF.WorkingSetV1)workingSet).Contains("CommandGroup"))
			{
				tableGroup = (string) ((Sage.AOF.WorkingSetV1)workingSet).GetValue("CommandGroup");
			}
			string command = (string) ((Sage.AOF.WorkingSetV1)workingSet).GetValue("CommandName");
			WorkingSet parameters = null;
			if (((Sage.AOF.WorkingSetV1)workingSet).Contains("Parameters"))
			{
				parameters = (WorkingSet) ((Sage.AOF.WorkingSetV1)workingSet).GetValue("Parameters");
			}
			if (tableGroup != null)
			{
				dataAccessor.DeleteFromDataTable(tableGroup, command, parameters);
			}
			else
			{
				dataAccessor.DeleteFromDataTable(command, parameters);
			}
		}
	}
}
