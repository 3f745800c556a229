/*
 * Query carrying a dependent question, its parent and the inspection. The handler returns false
 * when the parent is unanswered or not applicable.
 */
using Torvevik.Core.Common.Queries;
using Spotter.Mobile.Core.Features.Inspections;

namespace Spotter.Mobile.Core.Features.Questions
{
    public class IsDependentQuestionEnabledQuery : IQuery<bool>
    {
        public IsDependentQuestionEnabledQuery(Question question, Question parent, Inspection inspection)
        {
            Question = question;
            Parent = parent;
            Inspection = inspection;
        }

        public Inspection Inspection { get; set; }

        public Question Question { get; set; }

        public Question Parent { get; set; }
    }
}
