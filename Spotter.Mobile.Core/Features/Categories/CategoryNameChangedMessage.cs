/*
 * Message carrying a category's new name together with that category's sort order value.
 */
namespace Spotter.Mobile.Core.Features.Categories
{
    public class CategoryNameChangedMessage
    {
        public CategoryNameChangedMessage(string name, int sortOrder)
        {
            Name = name;
            SortOrder = sortOrder;
        }

        public string Name { get; set; }
        public int SortOrder { get; set; }
    }
}
