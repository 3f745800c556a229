/*
 * Message object that carries the question to be saved.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class SaveQuestionMessage
    {
        public SaveQuestionMessage(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
