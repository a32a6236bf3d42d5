using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No PJ table carries a vendor number.
    /// </summary>
    internal class PJTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PJTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
