/*
 * Wraps a Category with the display state a list needs: whether it is selected or complete, and
 * whether it is first or last.
 */
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Categories
{
    public class CategoryViewModel
    {
        public Category Item { get; set; }

        public bool IsSelected { get; set; }

        public bool IsComplete { get; set; }

        public bool IsFirst { get; set; }

        public bool IsLast { get; set; }
    }
}
