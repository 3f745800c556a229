/*
 * Holds a category view model together with the view models placed before and after it.
 */
namespace Spotter.Mobile.Core.Features.Categories
{
	public class ChangeCategoryArguments
	{
		public CategoryViewModel Category { get; set; }
		public CategoryViewModel PreviousCategory { get; set; }
        public CategoryViewModel NextCategory { get; set; }
	}
}
