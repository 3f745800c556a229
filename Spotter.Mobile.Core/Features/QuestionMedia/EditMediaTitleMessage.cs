/*
 * Message that carries a Question and one of its media items. Here the media is exposed as
 * QuestionMedia, where DeleteMediaMessage calls it Media.
 */
using Torvevik.Core.Mobile.Common.Messages;
using Spotter.Mobile.Core.Features.Questions;

namespace Spotter.Mobile.Core.Features.QuestionMedia
{
    public class EditMediaTitleMessage 
    {
        public EditMediaTitleMessage(Question question, QuestionMedia media)
        {
            this.Question = question;
            this.QuestionMedia = media;
        }

        public Question Question { get; set; }

        public QuestionMedia QuestionMedia { get; set; }
    }
}
