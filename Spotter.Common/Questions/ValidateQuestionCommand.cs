/*
 * A command that carries BaseQuestionCommand fields for validation and returns no result.
 */
using Torvevik.Core.Common.Commands;

namespace Spotter.Common.Questions
{
    public class ValidateQuestionCommand : BaseQuestionCommand, ICommand
    {
    }
}
