/*
 * Message pairing a Question with a QuestionMedia item to display; it holds data only.
 */
using Torvevik.Core.Mobile.Common.Messages;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class ShowMediaMessage 
    {
        public ShowMediaMessage(Question question, QuestionMedia media)
        {
            this.Question = question;
            this.QuestionMedia = media;
        }

        public Question Question { get; set; }
        
        public QuestionMedia QuestionMedia { get; set; }
    }
}
