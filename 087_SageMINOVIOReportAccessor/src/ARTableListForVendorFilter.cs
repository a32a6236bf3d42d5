using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No AR table carries a vendor number.
    /// </summary>
    internal class ARTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public ARTableListForVendorFilter()
        {
        }
    }
}
