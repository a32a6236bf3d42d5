/*
 * Answers the select-by-source-DMC-name query from XML metadata: rows of
 * "DMCJumpCriteriaColumns__SelectBySourceDMCName_View" whose SourceDMCName equals @SourceDMCName
 * are copied into a new table of a DataSet named after the entity.
 */
using System;
using System.Collections;
using System.Data;

using Sage.Business.AOF;
using Sage.AOF;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class DMCJumpCriteriaColumns__SelectBySourceDMCName_Builder : XMLMetaDataBuilderBase
    {


        public override DataSet BuildEntityData(IEntityService entityService, string entityName, string operationSet, Hashtable parameters, WorkingSet sessionState, bool readOnly, bool useLocks)
        {
            DataSet dataset = new DataSet(entityName);

            // ToTable copies the matching rows into "DMCJumpCriteriaColumns", so the result does
            // not share rows with the source table.
            using (DataView dv = new DataView(ReadTable("DMCJumpCriteriaColumns__SelectBySourceDMCName_View"),
                                        string.Format("[SourceDMCName] = '{0}'", EscapeFilterValue((string)parameters["@SourceDMCName"])),
                                        null, DataViewRowState.CurrentRows))
            {
                dataset.Tables.Add(dv.ToTable("DMCJumpCriteriaColumns"));

            }
            return dataset;

        }

        /// <summary>
        /// Doubles single quotes for the filter, so A'B becomes [SourceDMCName] = 'A''B'; null
        /// formats as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
