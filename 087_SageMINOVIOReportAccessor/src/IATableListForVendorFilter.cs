using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No IA table carries a vendor number.
    /// </summary>
    internal class IATableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public IATableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
