using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No EQ table carries a vendor number.
    /// </summary>
    internal class EQTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public EQTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
