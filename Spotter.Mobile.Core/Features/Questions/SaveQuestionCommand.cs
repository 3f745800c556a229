/*
 * Command that carries the question whose changes are to be saved.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class SaveQuestionCommand : ICommand
    {
        public SaveQuestionCommand(Question question)
        {
            Question = question;
        }

        public Question Question { get; set; }
    }
}
