namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A part of a journal: its columns, each holding a heading and one cell a row.
    /// </summary>
    public interface ISection
    {
        IColumnCollection Columns { get; }

        int GetRowCount();
    }
}
