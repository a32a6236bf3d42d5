/*
 * Turns the rows of the DMCJumpCriteriaColumns entity, selected by source view name, into DMCJump
 * objects, one per DMCJumpId. Each object holds its criteria columns in row order.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using Sage.AOF;
using Sage.Business.AOF;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	/// <summary>
	/// Reads the drill-downs of a data-maintenance view: one DMCJump a DMCJumpId, with the columns
	/// whose values in the selected row filter its destination view.
	/// </summary>
	internal static class JumpMetadataReader
	{
		public static Collection<DMCJump> GetDMCJumpCollection(IEntityService service, string sourceDmcName, string connectionType)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add("@SourceDMCName", sourceDmcName);
			// The source view name is the only query parameter; only the first table of the
			// returned set is read.
			DataSet data = service.GetEntity("DMCJumpCriteriaColumns", "SelectBySourceDMCName", parameters, new WorkingSet(), false, false, false, false, connectionType);

			Collection<DMCJump> jumps = new Collection<DMCJump>();
			foreach (DataRow row in data.Tables[0].Rows)
			{
				long jumpId = (long)row["DMCJumpId"];
				DMCJump jump = null;
				// Rows of one jump need not be adjacent: rows with ids 5, 7, 5 give two jumps, and
				// jump 5 gets two columns.
				foreach (DMCJump known in jumps)
				{
					if (known.DMCJumpId == jumpId)
						jump = known;
				}
				if (jump == null)
				{
					// The first row of a jump supplies its action id and destination; later rows'
					// values for these are ignored.
					jump = new DMCJump();
					jump.DMCJumpId = jumpId;
					jump.EAREntityActionId = (long)row["EAREntityActionId"];
					jump.DestinationDMCName = (string)row["DestinationDMCName"];
					jumps.Add(jump);
				}
				DMCJumpCriteriaColumn column = new DMCJumpCriteriaColumn();
				column.DMCJumpId = jumpId;
				// Read with "as", so DBNull gives null; the cast columns instead throw
				// InvalidCastException on DBNull.
				column.DMCJumpName = row["DMCJumpName"] as string;
				column.SourceCriteriaColumn = (string)row["SourceCriteriaColumn"];
				column.DestinationCriteriaColumn = (string)row["DestinationCriteriaColumn"];
				jump.CriteriaColumnsCollection.Add(column);
			}
			return jumps;
		}
	}
}
