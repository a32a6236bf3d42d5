/*
 * Two agents that, when activated, rewrite every non-null DateTime cell of the agent's table in
 * place, one from local time to UTC and the other from UTC to local time.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Sage.Business.AOF
{
    public class LocalToUTCTimeConvertor : EntityRulesAgent 
    {
        protected override void OnActivate()
        {
            // Ordinals are gathered once, so the column type test is not repeated for every row.
            List<int> columnOrdinals = new List<int>();

            foreach (DataColumn column in dataTable.Columns)
            {
                if (column.DataType == typeof(DateTime))
                    columnOrdinals.Add(column.Ordinal);
            }

            foreach (DataRow row in dataTable.Rows)
            {
                foreach (int ordinal in columnOrdinals)
                {
                    // A null date is left as it is.
                    if (row.IsNull(ordinal))
                        continue;
                    DateTime time = (DateTime)row[ordinal];
                    // ToUniversalTime treats an Unspecified Kind as local and returns a Utc value
                    // unchanged. Each assignment goes through the row indexer, so the table's
                    // column-change events fire for every converted cell.
                    row[ordinal] = time.ToUniversalTime();
                }
            }
        }
    }

    public class UTCToLocalTimeConvertor : EntityRulesAgent 
    {
        protected override void OnActivate()
        {
            List<int> columnOrdinals = new List<int>();

            foreach (DataColumn column in dataTable.Columns)
            {
                if (column.DataType == typeof(DateTime))
                    columnOrdinals.Add(column.Ordinal);
            }

            foreach (DataRow row in dataTable.Rows)
            {
                foreach (int ordinal in columnOrdinals)
                {
                    if (row.IsNull(ordinal))
                        continue;
                    DateTime time = (DateTime)row[ordinal];
                    // ToLocalTime treats an Unspecified Kind as UTC and returns a Local value
                    // unchanged.
                    row[ordinal] = time.ToLocalTime();
                }
            }
        }
    }

}
