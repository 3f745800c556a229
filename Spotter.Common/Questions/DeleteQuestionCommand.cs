/*
 * Command naming, by Id, the question to delete; it declares no result type.
 */
using Torvevik.Core.Common;
using Torvevik.Core.Common.Commands;
using Torvevik.Core.Common.Tracking;
using Torvevik.Core.Common.Validation;

namespace Spotter.Common.Questions
{
    public class DeleteQuestionCommand: ICommand
    {
        public int Id { get; set; }
    }
}
