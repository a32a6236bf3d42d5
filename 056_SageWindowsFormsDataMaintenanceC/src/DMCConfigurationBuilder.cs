/*
 * Answers a by-name configuration query from XML metadata: rows of the table read as
 * "DMC__SelectByName_View" whose Name equals @Name are copied into a one-table DataSet named after
 * the entity.
 */
using System;
using System.Collections;
using System.Data;

using Sage.Business.AOF;
using Sage.AOF;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCConfigurationBuilder : XMLMetaDataBuilderBase
    {

        public override DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks)
        {
            DataSet dataset = new DataSet(entityName);
            using (DataView dv = new DataView(ReadTable("DMC__SelectByName_View"),
                                                    string.Format("[Name] = '{0}'", EscapeFilterValue((string)parameters["@Name"])),
                                                    null, DataViewRowState.CurrentRows))
            {
                // ToTable copies the matching rows into a new table named
                // "ColumnDisplayConfiguration", so the result shares no rows with the source
                // table.
                dataset.Tables.Add(dv.ToTable("ColumnDisplayConfiguration"));
            }
            return dataset;
        }

        /// <summary>
        /// Doubles single quotes for the DataView filter, so A'B becomes [Name] = 'A''B'; a null
        /// value formats as an empty string and matches only empty names.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
