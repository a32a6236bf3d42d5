using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No AB table carries a vendor number.
    /// </summary>
    internal class ABTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public ABTableListForVendorFilter()
        {
        }
    }
}
