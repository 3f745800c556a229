/*
 * Message carrying a question and whether it is an additional one.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class ReloadQuestionsMessage
    {
        public Question Question { get; set; }

        public bool IsAdditional { get; set; }
    }
}
