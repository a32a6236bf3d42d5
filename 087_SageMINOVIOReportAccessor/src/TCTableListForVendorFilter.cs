using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No TC table carries a vendor number.
    /// </summary>
    internal class TCTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public TCTableListForVendorFilter()
        {
        }
    }
}
