using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No PM table carries a job number.
    /// </summary>
    internal class PMTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public PMTableListForJobFilter()
        {
        }
    }
}
