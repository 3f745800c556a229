/*
 * Message that pairs a Question with a QuestionMedia item; it carries data only and has no
 * behaviour.
 */
using Torvevik.Core.Mobile.Common.Messages;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class DeleteMediaMessage 
    {
        public DeleteMediaMessage(Question question, QuestionMedia media)
        {
            this.Question = question;
            this.Media = media;
        }
        
        public Question Question { get; set; }

        public QuestionMedia Media { get; set; }
    }
}
