/*
 * The command for saving a question; its fields come from BaseQuestionCommand, and it returns a
 * QuestionDto.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Common.Endpoints;

namespace Spotter.Common.Questions
{
    public class SaveQuestionCommand :
        BaseQuestionCommand,
        ICommand<QuestionDto>,
        ICommandInstance,
        IQuestionSibling
    {
    }
}
