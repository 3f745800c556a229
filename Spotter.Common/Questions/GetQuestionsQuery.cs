/*
 * Query for a list of QuestionDto. Every criterion is nullable, so any of Id, ParentId,
 * CategoryId, InspectionId, IncludeMultipleChoiceOptions and Role can be left unset.
 */
using System.Collections.Generic;
using Torvevik.Core.Common;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.Questions
{
    public class GetQuestionsQuery : IQuery<List<QuestionDto>>
    {
        public int? Id { get; set; }
        public int? ParentId { get; set; }
        public int? CategoryId { get; set; }
        public int? InspectionId { get; set; }
        public bool? IncludeMultipleChoiceOptions { get; set; }
        public QuestionRole? Role { get; set; }
    }
}
