/*
 * A query for one media file, found by a guid access token.
 */
using Spotter.Common.Questions;
using Torvevik.Core.Common.Dto.Filters;
using Torvevik.Core.Common.Queries;
using System;

namespace Spotter.Common.QuestionMedia
{
    public class GetQuestionMediaFileQuery : IQuery<QuestionMediaDto>
    {
        /// <summary>
        /// A Guid here, while QuestionMediaDto stores its AccessToken as a string.
        /// </summary>
        public Guid AccessToken { get; set; }
    }
}
