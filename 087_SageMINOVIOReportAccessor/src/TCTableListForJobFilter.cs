using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No TC table carries a job number.
    /// </summary>
    internal class TCTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public TCTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
