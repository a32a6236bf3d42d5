/*
 * Writes a DataTable back through a DataAccessor: when activated, it takes the accessor, command
 * group, command name and table from its working set and passes them to UpdateFromDataTable.
 */
using System;
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Diagnostics;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Input names and type names are paired by position in these two comma-separated lists.
	/// </summary>
	[AgentInput("DataAccessor,CommandGroup,CommandName,DataTable", "Sage.Data.AOF.DataAccessor,System.String,System.String,System.Data.DataTable")]
	public class UpdateTableAgent: Agent
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UpdateTableAgent()
		{
		}

		protected override void OnActivate()
		{
			DataAccessor dataAccessor = (DataAccessor)workingSet.GetValue("DataAccessor");
			string commandGroup = (string)workingSet.GetValue("CommandGroup");
			string commandName = (string)workingSet.GetValue("CommandName");
			DataTable dataTable = (DataTable)workingSet.GetValue("DataTable");

			dataAccessor.UpdateFromDataTable(commandGroup, commandName, dataTable);
		}
	}
}
