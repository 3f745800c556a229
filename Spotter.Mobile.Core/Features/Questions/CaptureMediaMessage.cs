/*
 * Message object that carries the question to capture media for.
 */
namespace Spotter.Mobile.Core.Features.Questions
{
    public class CaptureMediaMessage
    {
        public CaptureMediaMessage(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
