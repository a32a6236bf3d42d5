using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No PR table carries a vendor number.
    /// </summary>
    internal class PRTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PRTableListForVendorFilter()
        {
        }
    }
}
