using System.Collections.Generic;
using Sage.Business.Reporting;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No GL table carries a job number.
    /// </summary>
    internal class GLTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public GLTableListForJobFilter(DescriptionModeEnum descriptionMode)
        {
        }
    }
}
