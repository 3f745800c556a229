/*
 * Message object that carries the question whose additional questions are to be shown.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class ShowAdditionalQuestionsMessage
    {
        public ShowAdditionalQuestionsMessage(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
