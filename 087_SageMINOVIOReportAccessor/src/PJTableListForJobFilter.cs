using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The PJ tables that carry a job number, as file type and record type (the parts of a table name such as PJM_MASTER__JOB).
    /// </summary>
    internal class PJTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PJTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
            TableList.Add(new KeyValuePair<string, string>("PJM", "JOB"));
        }
    }
}
