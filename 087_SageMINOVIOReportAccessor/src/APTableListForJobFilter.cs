using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No AP table carries a job number.
    /// </summary>
    internal class APTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public APTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
