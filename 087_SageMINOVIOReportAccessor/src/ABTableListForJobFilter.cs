using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No AB table carries a job number.
    /// </summary>
    internal class ABTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public ABTableListForJobFilter()
        {
        }
    }
}
