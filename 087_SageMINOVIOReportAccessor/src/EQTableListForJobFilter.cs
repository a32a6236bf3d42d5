using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No EQ table carries a job number.
    /// </summary>
    internal class EQTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public EQTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
