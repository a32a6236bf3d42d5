using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The JC tables that carry a job number, as file type and record type (the parts of a table name such as JCM_MASTER__JOB).
    /// </summary>
    internal class JCTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public JCTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
            TableList.Add(new KeyValuePair<string, string>("JCM", "JOB"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "COST_CODE"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "CATEGORY"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "COMMITMENT"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "COMMITMENT_ITEM"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "COMMITMENT_CHANGE_ORDER"));
            TableList.Add(new KeyValuePair<string, string>("JCM", "COMMITMENT_CO_ITEM"));
        }
    }
}
