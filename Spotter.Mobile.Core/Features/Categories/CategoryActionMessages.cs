/*
 * Message types that each carry one category view model. One type asks for that category to be
 * duplicated and the other asks for it to be deleted.
 */
namespace Spotter.Mobile.Core.Features.Categories
{
    public class DuplicateCategoryMessage
    {
        public DuplicateCategoryMessage(CategoryViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public CategoryViewModel ViewModel { get; set; }
    }

    public class DeleteCategoryMessage
    {
        public DeleteCategoryMessage(CategoryViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public CategoryViewModel ViewModel { get; set; }
    }
}
