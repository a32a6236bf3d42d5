using System;
using System.Data;
using Sage.Business;

using Sage.Business.AOF;
using System.Collections;
using Sage.AOF;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	#region BuildEntityData
	public class ColumnDisplayConfigurationBuilder: XMLMetaDataBuilderBase
	{
		/// <summary>
		/// BuildEntityData
		/// </summary>
		/// <param name="entityName">view definition name</param>
		/// <param name="parameters">parameter values used to filter the column configuration rows</param>
		/// <param name="readOnly">not used</param>
		/// <param name="useLocks">not used</param>
		public override DataSet BuildEntityData(Sage.Business.AOF.IEntityService entityService, string entityName, string operationSet, Hashtable parameters, Sage.AOF.WorkingSet sessionState, bool readOnly, bool useLocks)
        {
			DataSet entitySet = new DataSet(entityName);
			// The filter text is built from parameters["@DMCId"] as written, with no quoting; a
			// missing key formats as empty and leaves an invalid filter expression.
			using (DataView view_DMCId = new DataView(ReadTable("ColumnDisplayConfiguration__SelectByDMCId_View"), String.Format("[DMCId] = {0}", parameters["@DMCId"]), null, DataViewRowState.CurrentRows))
			{
				// ToTable copies the filtered rows into a new table, so the result does not depend
				// on the disposed view.
				entitySet.Tables.Add(view_DMCId.ToTable("ColumnDisplayConfiguration"));
			}

			return entitySet;
		}
	}
	#endregion
}
