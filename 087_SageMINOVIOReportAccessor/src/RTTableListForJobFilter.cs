using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No RT table carries a job number.
    /// </summary>
    internal class RTTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public RTTableListForJobFilter()
        {
        }
    }
}
