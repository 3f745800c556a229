/*
 * Message carrying a single QuestionMedia item, without its question.
 */
using Torvevik.Core.Mobile.Common.Messages;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class ViewQuestionMediaMessage
    {
        public ViewQuestionMediaMessage(QuestionMedia media)
        {
            this.Media = media;
        }

        public QuestionMedia Media { get; set; }
    }
}
