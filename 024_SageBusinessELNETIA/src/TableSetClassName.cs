using System.Collections.Generic;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// One class of table sets of a data file type (see TableSetClassNames): its code, its code name, whether the
    /// user is asked for the file's name, and the names of its table sets.
    /// </summary>
    public class TableSetClassName : List<TableSetName>
    {
        public TableSetClassName(int code, string codeName, bool askName)
        {
            Code = code;
            CodeName = codeName;
            AskName = askName;
        }

        public int Code { get; private set; }

        public string CodeName { get; private set; }

        public bool AskName { get; private set; }
    }
}
