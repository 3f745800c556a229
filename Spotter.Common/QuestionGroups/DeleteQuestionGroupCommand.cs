/*
 * A command that deletes the question group with the given id.
 */
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.QuestionGroups
{
    public class DeleteQuestionGroupCommand
        : ICommand
    {
        public int Id { get; set; }
    }
}
