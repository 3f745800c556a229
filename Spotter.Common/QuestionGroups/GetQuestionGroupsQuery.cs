/*
 * A query for the question groups of one category, given by its id.
 */
using Torvevik.Core.Common.Queries;
using Spotter.Common.Filters;
using System.Collections.Generic;

namespace Spotter.Common.QuestionGroups
{
    public class GetQuestionGroupsQuery :
        IQuery<List<QuestionGroupDto>>
    {
        public int CategoryId { get; set; }
    }
}
