/*
 * A query for question media, filtered by an optional media id, question id and media type.
 */
using System.Collections.Generic;
using Spotter.Common.Questions;
using Torvevik.Core.Common.Dto.Filters;
using Torvevik.Core.Common.Queries;

namespace Spotter.Common.QuestionMedia
{
    public class GetQuestionMediaQuery : IQuery<List<QuestionMediaDto>>
    {
        public int? Id { get; set; }

        public int? QuestionId { get; set; }
        
        public MediaType? MediaType { get; set; }
    }
}
