/*
 * Message that carries a single Category instance for a name-editing dialog.
 */
namespace Spotter.Mobile.Core.Features.Categories
{
   
    public class ShowEditCategoryNameDialogMessage
    {
        public ShowEditCategoryNameDialogMessage(Category category)
        {
            Category = category;
        }

        public Category Category { get; set; }
    }
}
