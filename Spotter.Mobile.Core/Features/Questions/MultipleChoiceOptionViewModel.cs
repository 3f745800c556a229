/*
 * Wraps a multiple-choice option with list display state: selected and last-item markers.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class MultipleChoiceOptionViewModel
    {
        public MultipleChoiceOption Item { get; set; }

        public bool IsSelected { get; set; }

        public bool IsLast { get; set; }
    }
}
