using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No PR table carries a job number.
    /// </summary>
    internal class PRTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PRTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
