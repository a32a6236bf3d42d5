using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No CM table carries a vendor number.
    /// </summary>
    internal class CMTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public CMTableListForVendorFilter()
        {
        }
    }
}
