/*
 * Message object that carries the question to choose media for.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class ChooseMediaMessage
    {
        public ChooseMediaMessage(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
