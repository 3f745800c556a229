/*
 * Contract for items that carry an integer SortOrder.
 */
namespace Spotter.Common.Sortable
{
    public interface ISortable
    {
        int SortOrder { get; set; }
    }
}
