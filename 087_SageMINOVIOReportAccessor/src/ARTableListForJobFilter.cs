using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No AR table carries a job number.
    /// </summary>
    internal class ARTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public ARTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
