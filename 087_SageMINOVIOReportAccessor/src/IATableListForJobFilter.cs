using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No IA table carries a job number.
    /// </summary>
    internal class IATableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public IATableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
