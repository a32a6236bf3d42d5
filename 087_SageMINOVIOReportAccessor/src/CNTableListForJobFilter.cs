using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The CN tables that carry a job number, as file type and record type (the parts of a table name such as CNC_MASTER__CONTRACT).
    /// </summary>
    internal class CNTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public CNTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
            TableList.Add(new KeyValuePair<string, string>("CNC", "CONTRACT"));
        }
    }
}
