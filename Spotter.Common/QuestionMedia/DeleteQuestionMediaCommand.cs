/*
 * A command that deletes the question media with the given id.
 */
using Spotter.Common.Questions;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.QuestionMedia
{
    [IgnoreValidation]
    public class DeleteQuestionMediaCommand : ICommand
    {
        public int Id { get; set; }
    }
}
