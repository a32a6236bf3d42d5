using System.Collections.Generic;
using System.IO;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// The table sets of the data files with one extension: the files of that extension in the folder where the
    /// company keeps them, by name.
    /// </summary>
    public class TableSetClassNames : List<TableSetClassName>
    {
        public TableSetClassNames(string fileExtension)
        {
            FileLocationServices locations = new FileLocationServices();
            TableSetClassName tableSetClass = new TableSetClassName(0, fileExtension.ToUpperInvariant(), locations.IsFileNamed(fileExtension));
            string folder = locations.GetDataFileLocation(fileExtension);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*." + fileExtension))
                {
                    tableSetClass.Add(new TableSetName(Path.GetFileNameWithoutExtension(file)));
                }
            }
            Add(tableSetClass);
        }
    }
}
