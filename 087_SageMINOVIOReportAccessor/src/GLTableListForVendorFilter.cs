using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No GL table carries a vendor number.
    /// </summary>
    internal class GLTableListForVendorFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public GLTableListForVendorFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
