using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No BL table carries a vendor number.
    /// </summary>
    internal class BLTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public BLTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
