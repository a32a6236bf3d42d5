using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No BL table carries a job number.
    /// </summary>
    internal class BLTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public BLTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
