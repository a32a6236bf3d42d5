using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No RT table carries a vendor number.
    /// </summary>
    internal class RTTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public RTTableListForVendorFilter()
        {
        }
    }
}
