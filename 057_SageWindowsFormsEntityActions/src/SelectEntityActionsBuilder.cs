using System;
using System.Collections;
using System.Data;
using System.IO;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Configuration;

namespace Sage.Windows.Forms.EntityActions
{
	/// <summary>
	/// The builder for entity actions.
	/// </summary>
	public class SelectEntityActionsBuilder : IEntityBuilder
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
		public DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks)
		{
			DataSet ds = new DataSet(entityName);

            // Reads the whole view from metadata files, then filters it in memory below.
            DataTable dt = XMLMetaDataBuilderBase.ReadTable("DMC_SelectEntityActions_View");

			// The parameter is formatted straight into the filter text; a missing parameter leaves
			// an empty right-hand side and the filter expression fails.
			using (DataView dv = new DataView(dt, string.Format("[EntityActionReferenceId] = {0}",  parameters["@EntityActionReferenceId"]), null, DataViewRowState.CurrentRows))
			{
				DataTable table = dv.ToTable("EntityActionReference");
				ds.Tables.Add(table);
			}

			return ds;
		}

        private static DataTable ReadTable(string tableName)
        {
            DataTable dataTable = new DataTable();
            // Both files sit in the resolved metadata folder and share the table name, differing
            // only in extension.
            string metaDataDir = PathRegistrar.ResolveUrl("tspath://accounting.applicationdata/metadata");

            string datFile = Path.Combine(metaDataDir, tableName + ".dta");
            string schemaFile = Path.Combine(metaDataDir, tableName + ".sch");

            using (Stream sr = File.Open(schemaFile, FileMode.Open))
            {
                // The schema is loaded first so the data file is read into typed columns.
                dataTable.ReadXmlSchema(sr);

                // Any failure reading the data file is swallowed, leaving a table with the schema
                // but no rows; a missing schema file still throws.
                try
                {
                    using (Stream fs = File.Open(datFile, FileMode.Open))
                    {
                        dataTable.ReadXml(fs);
                        fs.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
            return dataTable;
        }
    }
}
