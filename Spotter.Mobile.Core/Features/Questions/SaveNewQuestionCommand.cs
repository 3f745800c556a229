/*
 * Command for a new question. When ResetAnswers is set, the answer, media and not-applicable state
 * are cleared and defaults are applied.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SaveNewQuestionCommand : ICommand
    {
        public SaveNewQuestionCommand(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }

        public bool ResetAnswers { get; set; }
    }
}
