namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A journal section whose columns each take a share of the page width.
    /// </summary>
    public interface ISectionWithColumns : ISection
    {
        void AddColumn(string id, float percentage);

        void AddColumn(string id, float percentage, JournalStringFormat format);
    }
}
