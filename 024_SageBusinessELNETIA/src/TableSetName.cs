namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A table set of a data file type: the name of its data file, without the extension.
    /// </summary>
    public class TableSetName
    {
        public TableSetName(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
