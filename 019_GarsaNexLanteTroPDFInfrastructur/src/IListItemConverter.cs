/*
 * Two-way mapping contract between master-list items and target-list items.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public interface IListItemConverter
    {
        object Convert(object masterListItem);
        object ConvertBack(object targetListItem);
    }
}
