/*
 * Converts items between a master list and a target list, in both directions.
 */
namespace Sage.Business.Reporting.ThirdParty.SelectedItemsBinding
{
    public interface IListItemConverter
    {
        object Convert(object masterListItem);

        object ConvertBack(object targetListItem);
    }
}
