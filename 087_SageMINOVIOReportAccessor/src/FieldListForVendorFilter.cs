using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// The field holding the vendor number in each table that has one, by "file type_record type".
    /// </summary>
    internal class FieldListForVendorFilter
    {
        public Dictionary<string, string> FieldList { get; } = new Dictionary<string, string>();

        public FieldListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
            FieldList.Add("APM_VENDOR", "VENDOR");
            FieldList.Add("JCM_COMMITMENT", "VENDOR");
        }
    }
}
