/*
 * Command that pairs the question to delete with the inspection holding it;
 * DeleteQuestionCommandHandler removes it from that inspection's lists.
 */
using Torvevik.Core.Common.Commands;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class DeleteQuestionCommand : ICommand
    {
        public DeleteQuestionCommand(Question question, Inspection inspection)
        {
            Question = question;
            Inspection = inspection;
        }

        public Question Question { get; set; }

        public Inspection Inspection { get; set; }
    }
}
