/*
 * Wraps a question with the display state for a grouped list: group name, first and last position,
 * and focus.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class QuestionViewModel
    {
        public QuestionViewModel(Question question)
        {
            Item = question;
        }

        public Question Item { get; set; }

        public string GroupName { get; set; }

        public bool FirstInGroup { get; set; }

        public bool LastInGroup { get; set; }

        public bool HasFocus { get; set; }
    }
}
