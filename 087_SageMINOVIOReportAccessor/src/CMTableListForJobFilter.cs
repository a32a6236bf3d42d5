using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No CM table carries a job number.
    /// </summary>
    internal class CMTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public CMTableListForJobFilter()
        {
        }
    }
}
