using System.Collections.Generic;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// No TX table carries a job number.
    /// </summary>
    internal class TXTableListForJobFilter
    {
        public List<KeyValuePair<string, string>> TableList { get; } = new List<KeyValuePair<string, string>>();

        public TXTableListForJobFilter()
        {
        }
    }
}
