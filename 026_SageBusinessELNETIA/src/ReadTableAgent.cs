/*
 * Agent that loads one table through a DataAccessor. It reads its inputs from the shared working
 * set, runs the named command, and puts the resulting DataTable back into that same working set
 * under "DataTable" for later steps.
 */
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Declares the two inputs the working set must hold. CommandGroup and Parameters are optional
    /// extras checked with Contains.
    /// </summary>
    [AgentInput("DataAccessor,CommandName", "Sage.Data.AOF.DataAccessor,System.String")]
    public class ReadTableAgent : Agent
    {
        public ReadTableAgent()
        { }

        protected override void OnActivate()
        {
            DataAccessor dataAccessor = (Sage.Data.AOF.DataAccessor)workingSet.GetValue("DataAccessor");
            
            string commandGroup = null;
            if( workingSet.Contains("CommandGroup") )
            {
                commandGroup = (string)workingSet.GetValue("CommandGroup");
            }

            string commandName = (string)workingSet.GetValue("CommandName");

            // Stays null when no Parameters entry exists, and that null is passed straight on to
            // GetDataTable.
            WorkingSet commandParms = null;
            if (workingSet.Contains("Parameters"))
            {
                commandParms = (WorkingSet)workingSet.GetValue("Parameters");
            }

            DataTable dataTable = null;
            if (commandGroup != null)
            {
                dataTable = dataAccessor.GetDataTable(commandGroup, commandName, commandParms);
            }
            else
            {
                dataTable = dataAccessor.GetDataTable(commandName, commandParms);
            }

            workingSet.AddValue("DataTable", dataTable);
        }
    }
}
