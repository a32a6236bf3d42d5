using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The JC tables that carry a vendor number, as file type and record type (the parts of a table name such as JCM_MASTER__COMMITMENT).
    /// </summary>
    internal class JCTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public JCTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
            TableList.Add(new KeyValuePair<string, string>("JCM", "COMMITMENT"));
        }
    }
}
