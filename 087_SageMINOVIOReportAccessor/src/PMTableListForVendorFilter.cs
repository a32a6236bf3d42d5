using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No PM table carries a vendor number.
    /// </summary>
    internal class PMTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PMTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
