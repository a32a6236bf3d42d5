using System.Collections;
using System.Data;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Configuration;

namespace Sage.Windows.Forms.EntityActions
{
	/// <summary>
	/// The builder for entity actions.
	/// </summary>
	public class SelectEntityActions_DisplayMethodsBuilder : XMLMetaDataBuilderBase
	{

		/// <summary>
		/// Builds the node with the field and record level security for the specified operation set.
		/// </summary>
		/// <param name="entityService">A service to built the data for the entity.</param>
		/// <param name="entityName">The entity name for the built node.</param>
		/// <param name="operationSet">The operationSet to built the node.</param>
		/// <param name="parameters">A hastable collection of the required parameters for the enity to build.</param>
		/// <param name="sessionState">The working of the current record store.</param>
		/// <returns>A node with the field and/or record level security added to it for the specified operation set.</returns>
		public override DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks)
		{
			// Filters the display method view by the reference id passed in the parameters.
			DataSet ds = new DataSet(entityName);

            DataTable dt = XMLMetaDataBuilderBase.ReadTable("DMC_SelectEntityActions_DisplayMethods_View");

			// The parameter is formatted straight into the filter text; a missing parameter leaves
			// an empty right-hand side and the filter expression fails.
			using (DataView dv = new DataView(dt, string.Format("[EntityActionReferenceId] = {0}", parameters["@EntityActionReferenceId"]), null, DataViewRowState.CurrentRows))
			{
				DataTable table = dv.ToTable("EntityActionReference");
				ds.Tables.Add(table);
			}

			return ds;
		}
    }
}
