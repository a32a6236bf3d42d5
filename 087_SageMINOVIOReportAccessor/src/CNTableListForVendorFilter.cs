using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No CN table carries a vendor number.
    /// </summary>
    internal class CNTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public CNTableListForVendorFilter()
        {
        }
    }
}
