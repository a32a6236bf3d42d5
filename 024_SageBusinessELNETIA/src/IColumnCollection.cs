namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// The columns of a section, by ID or by position.
    /// </summary>
    public interface IColumnCollection
    {
        IColumn this[string id] { get; }

        IColumn this[int id] { get; }

        int Count { get; }
    }
}
