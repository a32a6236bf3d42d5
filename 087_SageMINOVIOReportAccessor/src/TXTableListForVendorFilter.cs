using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No TX table carries a vendor number.
    /// </summary>
    internal class TXTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public TXTableListForVendorFilter()
        {
        }
    }
}
