using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The AP tables that carry a vendor number, as file type and record type (the parts of a table name such as APM_MASTER__VENDOR).
    /// </summary>
    internal class APTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public APTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
            TableList.Add(new KeyValuePair<string, string>("APM", "VENDOR"));
        }
    }
}
